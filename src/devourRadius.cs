/*
 * Trigger zone for an EnemyStuff devourer. Each EnemyChunks object it touches is destroyed with a
 * pop effect, adding 100 health and one devouredFood.
 */
using UnityEngine;

public class devourRadius : MonoBehaviour {

    public EnemyStuff devourer;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "EnemyChunks")
        {
            GameObject foodPop = Resources.Load("ChunkPop") as GameObject;
            Instantiate(foodPop, other.transform.position, Quaternion.Euler(-90, 0, 0));

            Destroy(other.gameObject);

            devourer.health += 100;
            devourer.devouredFood++;
        }
    }

	
	// Update is called once per frame
	void Update () {

        if (devourer.devourerBlade || devourer.devourerBlaster)
        {
            // The zone switches itself off once the devourer has a blade or a blaster.
            this.gameObject.SetActive(false);
        }
		
	}
}
