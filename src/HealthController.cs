/*
 * Shows player health in three sprite slots, right-aligned. SetValue starts a coroutine that maps
 * each digit to a sprite and hides unused leading slots. Awake, Start and Reset each re-enable all
 * three slots. MainGameController calls SetValue whenever its health value changes.
 */
using UnityEngine;
using System.Collections;

public class HealthController : MonoBehaviour
{
    public SpriteRenderer n0;
    public SpriteRenderer n1;
    public SpriteRenderer n2;
    
    /// <summary>
    /// Indexed by digit value, so it must hold sprites 0 to 9 in order.
    /// </summary>
    public Sprite[] sprites;
    public string valueText = "100";
    
    void Awake()
    {
        n0.renderer.enabled = true;
        n1.renderer.enabled = true;
        n2.renderer.enabled = true;
    }
    
    public void Reset()
    {
        n0.renderer.enabled = true;
        n1.renderer.enabled = true;
        n2.renderer.enabled = true;
    }
    
    void Start()
    {
        n0.renderer.enabled = true;
        n1.renderer.enabled = true;
        n2.renderer.enabled = true;
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    public void SetValue(string score)
    {
        this.StartCoroutine(ShowNumber(score));        
    }
    /// <summary>
    /// Example: "75" hides n0 and shows 7 and 5 in n1 and n2. An empty string or one of four or
    /// more characters leaves all three slots enabled with their previous sprites.
    /// </summary>
    IEnumerator ShowNumber(string score)
    {
        n0.renderer.enabled = true;
        n1.renderer.enabled = true;
        n2.renderer.enabled = true;
        
        int length = score.Length;
        if(length == 3)
        {
            n0.renderer.enabled = true;
            n0.sprite = sprites[System.Convert.ToByte(string.Empty + score[0])];
            n1.renderer.enabled = true;
            n1.sprite = sprites[System.Convert.ToByte(string.Empty + score[1])];
            n2.renderer.enabled = true;
            n2.sprite = sprites[System.Convert.ToByte(string.Empty + score[2])];
        }
        if(length == 2)
        {
            n0.renderer.enabled = false;
            n1.renderer.enabled = true;
            n1.sprite = sprites[System.Convert.ToByte(string.Empty + score[0])];
            n2.renderer.enabled = true;
            n2.sprite = sprites[System.Convert.ToByte(string.Empty + score[1])];
        }
        if(length == 1)
        {
            n0.renderer.enabled = false;
            n1.renderer.enabled = false;
            n2.renderer.enabled = true;
            n2.sprite = sprites[System.Convert.ToByte(string.Empty + score[0])];
        }
        
        yield return null;
    }
}
