using UnityEngine;

/// <summary>
/// Plays an animation when this object's collider is clicked.
/// </summary>
public class KickTheCat : MonoBehaviour
{

    public Animation kickIt;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    // Play the kick animation when mouse clicked
    void OnMouseDown()
    {

        // Needs a collider on the object for OnMouseDown to fire.
        kickIt.Play();
    }
}
