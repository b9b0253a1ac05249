/*
 * Clicking this object schedules hiding it and setting the animator's runIt flag, then later
 * revealing the canvas.
 */
using UnityEngine;

public class StartTheGame : MonoBehaviour
{
    public Animator animator;
    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Update()
    {
      
    }

    private void OnMouseDown()
    {

        Invoke("PhoneOut", 0.5f);
        // Both delays count from the click, so the canvas appears 2.85 seconds after the object
        // hides.
        Invoke("DoStart", 3.35f);
    }

    private void PhoneOut()
    {
        gameObject.SetActive(false);
        animator.SetBool("runIt", true);
    }

    private void DoStart()
    {
        canvas.SetActive(true);
    }
}
