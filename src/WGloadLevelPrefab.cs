/*
 * Streams level pieces when the player enters a 2D trigger: it spawns one prefab and destroys the
 * instance of another, finding both by Unity's "(Clone)" naming.
 */
using UnityEngine;

public class WGloadLevelPrefab : MonoBehaviour {


    public GameObject prefabToLoad;
    public GameObject prefabToDelete;

    private GameObject instantiatedObj;
    private GameObject objectToDelete;
	// Use this for initialization
	void Start () {
        if (prefabToDelete == null)
        {
        // Uses an object named Empty when nothing is assigned, so only a clone named Empty(Clone)
        // would be destroyed.
        prefabToDelete = GameObject.Find("Empty");
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        print(other.gameObject.tag);

        if (other.gameObject.tag == "Player")
        {
            if (prefabToLoad != null)
            {
                // Skips spawning when an active clone already exists, so entering the trigger
                // again does not duplicate the piece.
                if (GameObject.Find(prefabToLoad.name + "(Clone)") == null)
                {
                    instantiatedObj = (GameObject) Instantiate(prefabToLoad);
                }
            }

            if (prefabToDelete != null)
            {
                var nameForDelete = prefabToDelete.name + "(Clone)";
                print(nameForDelete);
                objectToDelete = GameObject.Find(nameForDelete);
                Destroy(objectToDelete, 0f);
             }

        }
    }
}
