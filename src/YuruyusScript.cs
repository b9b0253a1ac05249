using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class YuruyusScript : MonoBehaviour
{
    
    public GameObject textObj;
    public GameObject mainMenu;
    public List<string> dm = new List<string>();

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
        // Random.Range with ints excludes the max, so any entry can be picked; an empty dm list
        // throws here.
        textObj.GetComponent<TextMeshProUGUI>().text = dm[Random.Range(0, dm.Count)];
        // Runs on every enable, so each showing picks a new message and closes three seconds
        // later.
        Invoke("DoDisable", 3f);
    }

    private void DoDisable()
    {
        mainMenu.SetActive(true);
        gameObject.SetActive(false);
    }
}
