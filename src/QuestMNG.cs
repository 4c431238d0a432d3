/*
 * Keeps the quest rows in step with ProgramDataMNG: every frame, each row gets its saved progress
 * and count by index and redraws itself. isNotice reports whether any unfinished row has reached
 * its current target.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestMNG : MonoBehaviour {
    public enum EventType
    {
        KillMonster
    }
    public List<Quest> listQuest;
    public bool bInit;

    static QuestMNG instance;
    public static QuestMNG getInstance()
    {
        if (instance == null)
        {
            instance = GameObject.FindObjectOfType<QuestMNG>();
        }
        return instance;
    }

    // Update is called once per frame
    void Update () {
        // Row i reads slot i, so the saved quest lists need at least as many entries as listQuest.
        for(int i = 0; i < listQuest.Count; i++)
        {
            listQuest[i].nProgress = ProgramDataMNG.getInstance().listQuestProgrss[i];
            listQuest[i].nCount = ProgramDataMNG.getInstance().listQuestCount[i];
            listQuest[i].setLabel();
        }
        bInit = true;
    }

    public bool isNotice()
    {
        for(int i = 0; i < listQuest.Count; i++)
        {
            // A finished quest has no current target, so it is skipped.
            if(listQuest[i].nProgress >= listQuest[i].listClear.Count)
            {
                continue;
            }

            if(listQuest[i].nCount >= listQuest[i].listClear[listQuest[i].nProgress])
            {
                return true;
            }
        }
        return false;
    }
}
