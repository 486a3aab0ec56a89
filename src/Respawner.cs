using UnityEngine;
using UnityEngine.SceneManagement;

public class Respawner : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's overloaded == also counts a destroyed GameObject as null, so this fires after
        // the player is destroyed.
        if(player == null)
            Invoke("Respawn", 3F);
    }

    void Respawn()
    {
      // Reloading by build index restarts the active scene.
      SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
