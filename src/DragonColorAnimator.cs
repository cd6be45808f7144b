using UnityEngine;
using System.Collections;

public class DragonColorAnimator : MonoBehaviour
{
    public Color32[] colors; // Colors to animate between
    public float colorInterval; // Animation Interval.
    int currentColorIndex;
    bool animating;

    // Use this for initialization
    void Start ()
    {
        animating = false;
    }
    
    // Continuously animates between an array of colirs with a specific interval
    IEnumerator animateBetweenColorsWithInterval(float interval)
    {
        while (animating)
        {
            // The index wraps, e.g. with 3 colours: 0,1,2,0. An empty array throws. Each tween
            // lasts as long as the wait, so it ends as the next begins.
            Juicebox.juice.TweenColor(gameObject, colors[currentColorIndex++ % colors.Length], colorInterval);
            yield return new WaitForSeconds(interval);
        }
    }

    public void startAnimating()
    {
        // Prevents a second coroutine from running beside the first.
        if (animating == false)
        {
            animating = true;
            currentColorIndex = 0; // Reset our color index.
            // Ends a loop still waiting from before and a pending reset to white.
            StopAllCoroutines();
            StartCoroutine(animateBetweenColorsWithInterval(colorInterval));
        }
    }

    public void stopAnimating()
    {
        animating = false;
        Juicebox.juice.TweenColor(gameObject, new Color(1,1,1,1), colorInterval); 
        // After the fade's duration, sets exact white in case the tween stopped short of it.
        StartCoroutine(resetColorAfterDuration(colorInterval));
    }

    IEnumerator resetColorAfterDuration(float duration)
    {
        yield return new WaitForSeconds(duration);
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
    }
}
