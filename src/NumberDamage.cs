/*
 * Floating damage number that follows goMonster each frame and destroys itself after about one
 * second.
 */
using UnityEngine;

public class NumberDamage : MonoBehaviour
{
    public GameObject goMonster;
    private float fUpdate = 0;

    private void Update()
    {
        fUpdate += Time.deltaTime;
        if(fUpdate > 1f)
        {
            Destroy(gameObject);
        }
        // Once the monster is gone, the number stays where it last was.
        if(goMonster != null)
        {
            gameObject.transform.position = goMonster.transform.position;
        }
    }
}
