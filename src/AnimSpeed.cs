/*
 * Every frame, sets this object's Animator playback speed to the shared GameMNG.fPlaySpeed value.
 */
using UnityEngine;

public class AnimSpeed : MonoBehaviour
{
    Animator anim;

    void Update()
    {
        anim = this.gameObject.GetComponent<Animator>();
        anim.speed = GameMNG.fPlaySpeed;
    }
}
