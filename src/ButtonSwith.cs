/*
 * One-shot switch: the first 2D collision fires the Press animation trigger and destroys the
 * linked switcher object, and later collisions are ignored.
 */
using UnityEngine;


public class ButtonSwith : MonoBehaviour
{
    public GameObject switcher;
    private Animator anim;
    private bool isActive = true;
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Cleared after the first press, so repeat collisions return here.
        if (!isActive)
        {
            return;
        }
        anim.SetTrigger("Press");
        Destroy(switcher);
        isActive = false;
    }
}
