/*
 * Deactivates the GameObject this component is attached to when the private ActiveFalseObj method
 * is invoked.
 */
using UnityEngine;

public class ActiveFalse : MonoBehaviour
{

    private void ActiveFalseObj()
    {
        this.gameObject.SetActive(false);
    }

}
