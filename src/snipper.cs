using UnityEngine;

public class snipper : MonoBehaviour
{
    // Start is called before the first frame update
    public static bool zombie = false;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider col)
    {
        // Compares the tag string exactly, so only objects tagged "Flesh" set the flag.
        if (col.gameObject.tag == "Flesh")
        {
            Debug.Log("hgsahdjgsjs");
            zombie=true;
        }
    }
}
