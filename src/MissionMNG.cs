/*
 * Checks every mission about once a second and turns their cleared flags into text.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionMNG : MonoBehaviour {
    public List<Mission> listMission;
    float fUpdate;

    public void update()
    {
        fUpdate += Time.deltaTime;
        if(fUpdate > 1.0f)
        {

            for (int a = 0; a < listMission.Count; a++)
            {
                listMission[a].isClearAble();
            }
            fUpdate = 0;
        }
    }

    public string strTempSave()
    {
        string strTemp = string.Empty;
        for (int a = 0; a < listMission.Count; a++)
        {
            // A bool concatenates as True or False, so three missions give, for example,
            // "True,False,True"; with no missions the result is empty.
            strTemp += listMission[a].bClear;
            if (a < listMission.Count - 1)
            {
                strTemp += ",";
            }
        }
        return strTemp;
    }
}
