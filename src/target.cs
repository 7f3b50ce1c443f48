using UnityEngine;

public class target : MonoBehaviour
{
    public Transform game;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame, so this object keeps turning toward game as it moves.
        transform.LookAt(game);
    }
}
