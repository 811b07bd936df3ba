using UnityEngine;

public class ObjectFalling : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        // Only colliders tagged lowground end the game. The flag is set on the GameSetup attached
        // to the main camera.
        if (col.collider.tag == "lowground")
        {
            GameObject.FindWithTag("MainCamera").GetComponent<GameSetup>().gameOver = true;
        }
    }
}
