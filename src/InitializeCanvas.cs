using UnityEngine;

public class InitializeCanvas : MonoBehaviour
{
    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the canvas 2.3 seconds after start, once only.
        Invoke("InitCanvas", 2.3f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitCanvas()
    {
        // canvas must be assigned in the inspector.
        canvas.SetActive(true);
    }
}
