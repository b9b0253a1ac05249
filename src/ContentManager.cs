using UnityEngine;
using TMPro;
using UnityEngine.UI;


/// <summary>
/// Has no behaviour; the Unity callbacks are empty.
/// </summary>
public class ContentManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
