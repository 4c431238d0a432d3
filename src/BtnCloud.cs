/*
 * Sets the cloud manager's isSaving flag from bSave, then opens its selection UI; the two branches
 * differ only in that flag.
 */
using UnityEngine;

public class BtnCloud : MonoBehaviour {
    public bool bSave;
    public void OnClick()
    {
        if (bSave)
        {
            GPGMNG.Instance().isSaving = true;

            GPGMNG.Instance().ShowSelectUI();
        }
        else
        {
            GPGMNG.Instance().isSaving = false;

            GPGMNG.Instance().ShowSelectUI();
        }

    }
}
