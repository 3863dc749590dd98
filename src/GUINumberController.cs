/*
 * Shows a number of up to four digits in four sprite slots, right-aligned. SetValue starts a
 * coroutine that turns each character into an index into sprites and hides the leading slots the
 * number doesn't fill. The coroutine does all its work before its single yield, so the digits
 * change in the same frame SetValue is called. Slots left unassigned are skipped.
 */
using UnityEngine;
using System.Collections;

public class GUINumberController : MonoBehaviour
{
    /// <summary>
    /// Slots run from leftmost (n0) to rightmost (n3); shorter numbers fill from n3 leftward.
    /// </summary>
    public SpriteRenderer n0;
    public SpriteRenderer n1;
    public SpriteRenderer n2;
    public SpriteRenderer n3;
    
    /// <summary>
    /// Indexed by digit value, so it must hold ten sprites in order 0 to 9 for every digit to
    /// display.
    /// </summary>
    public Sprite[] sprites;
    public string valueText = "100";
    
    void Awake()
    {
    }
    
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    public void SetValue(string value)
    {
        this.StartCoroutine(ShowNumber(value));
    }
    
    IEnumerator ShowNumber(string score)
    {
        // An empty string or one longer than four characters matches no branch and leaves the
        // slots as they were.
        int length = score.Length;
        
        if(length == 4)
        {
            if(n0 != null)
            {
                n0.renderer.enabled = true;
                // Convert.ToByte parses the one-character string, so '7' selects sprites[7]; a
                // non-digit character such as '-' throws a FormatException.
                n0.sprite = sprites[System.Convert.ToByte(string.Empty + score[0])];
            }
            if(n1 != null)
            {
                n1.renderer.enabled = true;
                n1.sprite = sprites[System.Convert.ToByte(string.Empty + score[1])];
            }
            if(n2 != null)
            {
                n2.renderer.enabled = true;
                n2.sprite = sprites[System.Convert.ToByte(string.Empty + score[2])];
            }
            if(n3 != null)
            {
                n3.renderer.enabled = true;
                n3.sprite = sprites[System.Convert.ToByte(string.Empty + score[3])];
            }      
        }
        // Example: "250" hides n0 and shows 2, 5 and 0 in n1, n2 and n3.
        if(length == 3)
        {
            if(n0 != null)
            {
                n0.renderer.enabled = false;
            }
            if(n1 != null)
            {
                n1.renderer.enabled = true;
                n1.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];
            }
            if(n2 != null)
            {
                n2.renderer.enabled = true;
                n2.sprite = sprites[System.Convert.ToByte(string.Empty+score[1])];
            }
            if(n3 != null)
            {
                n3.renderer.enabled = true;
                n3.sprite = sprites[System.Convert.ToByte(string.Empty+score[2])];
            }
        }
        if(length == 2)
        {
            if(n0 != null)
            {
                n0.renderer.enabled = false;
            }
            if(n1 != null)
            {
                n1.renderer.enabled = false;
            }
            if(n2 != null)
            {
                n2.renderer.enabled = true;
                n2.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];
            }
            if(n3 != null)
            {
                n3.renderer.enabled = true;
                n3.sprite = sprites[System.Convert.ToByte(string.Empty+score[1])];
            }
        }
        if(length == 1)
        {
            if(n0 != null)
            {
                n0.renderer.enabled = false;
            }
            if(n1 != null)
            {
                n1.renderer.enabled = false;
            }
            if(n2 != null)
            {
                n2.renderer.enabled = false;
            }
            if(n3 != null)
            {
                n3.renderer.enabled = true;
                n3.sprite = sprites[System.Convert.ToByte(string.Empty+score[0])];
            }
        }
        // Nothing follows this yield; it only lets the method run as a coroutine.
        yield return null;
    }
}
