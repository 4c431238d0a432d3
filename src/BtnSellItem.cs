/*
 * Sell button for the item info panel: when bSellable, it sells the first placed item of
 * itemSelect's origin for 70% of its price, plays the sell clip and recalculates champion stats.
 * Otherwise it only plays the disabled sound.
 */
using UnityEngine;

public class BtnSellItem : MonoBehaviour
{
    public Item itemSelect;
    public AudioClip mClipSell;
    public bool bSellable = true;

    public void click()
    {
        if (bSellable)
        {
            // Matches by origin, not instance, so any placed copy of the same kind qualifies;
            // break stops after selling one.
            for (int i = 0; i < GameMNG.getInstance().listPlace.Count; i++)
            {
                if (GameMNG.getInstance().listPlace[i].getOrg() == itemSelect.getOrg())
                {
                    // Integer arithmetic rounds down: price 25 gives 7 * 25 / 10 = 17 gold.
                    GameMNG.getInstance().nGold += 7 * GameMNG.getInstance().listPlace[i].getItem().nPrice / 10;
                    GameMNG.getInstance().removeItem(GameMNG.getInstance().listPlace[i].getItem());
                    break;
                }
            }

            if (ProgramDataMNG.getInstance().soundOnOff)
            {
                GameObject goAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
                goAudio.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
                AudioSource audio = goAudio.GetComponent<AudioSource>();
                audio.clip = mClipSell;
                audio.Play();
            }
            // Runs even when no matching placed item was found.
            GameMNG.getInstance().setChampionStat();
        }
        else
        {
            if (ProgramDataMNG.getInstance().soundOnOff)
            {
                GameObject goAudio = Instantiate(ResourceMNG.getInstance().prefabAudioSourceHit);
                goAudio.GetComponent<AudioSourceDestoryer>().fUpdate = 3;
                AudioSource audio = goAudio.GetComponent<AudioSource>();
                audio.clip = DataMNG.getInstance().mClipDisable;
                audio.Play();
            }
        }
    }
}
