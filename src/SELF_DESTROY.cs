using UnityEngine;

/// <summary>
/// Shown for three seconds after each enable, then hands the screen back to another view.
/// </summary>
public class SELF_DESTROY : MonoBehaviour
{
	public GameObject otherView;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Restarts the three second timer every time the object is enabled.
        Invoke("DoDisable", 3.0f);
    }

    public void DoDisable()
    {
        gameObject.SetActive(false);

        // otherView must be assigned, or the hand-back fails after this object is already hidden.
        otherView.SetActive(true);
    }
}
