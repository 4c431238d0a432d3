/*
 * Enemy projectile that turns its sprite toward the GameMNG champion when it spawns, then moves
 * toward the champion's current position each frame. On arrival it calls dealDamage with its
 * monster and destroys itself.
 */
using UnityEngine;

public class BulletMonster : MonoBehaviour
{
    public Champion mChampion;
    public Monster monster;
    // Use this for initialization
    void Start()
    {
        mChampion = GameMNG.getInstance().mChampion;


        Vector3 dir = mChampion.transform.position - gameObject.transform.position;
        // Adding 90 degrees turns the atan2 heading into the sprite rotation. A champion straight
        // to the right gives dir (1,0), atan2 0, and rotation 90.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90.0f;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vecDist = mChampion.transform.position - gameObject.transform.position;
        bool bDestory = false;
        // The step is 0.2 × fPlaySpeed per frame. When the remaining gap is shorter, for example
        // 0.15 at speed 1, the bullet lands exactly on the champion and is marked to hit.
        if ((vecDist.magnitude) < 0.2f * GameMNG.fPlaySpeed)
        {
            vecDist = vecDist.normalized * vecDist.magnitude;
            bDestory = true;
        }
        else
        {
            vecDist = vecDist.normalized * 0.2f * GameMNG.fPlaySpeed;
        }
        transform.position += vecDist;
        if (bDestory)
        {
            mChampion.dealDamage(monster);
            Destroy(gameObject);
        }
    }
}
