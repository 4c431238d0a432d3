/*
 * Shows a copy of an item as a child: any earlier copy is destroyed first, and null leaves the
 * slot empty. The copy is sized 84x84 at depth 4 and its collider is removed so it does not take
 * clicks.
 */
using UnityEngine;

public class ResultItem : MonoBehaviour
{
    public void setItem(Item item)
    {
        if(goCopy != null)
        {
            Destroy(goCopy);
            goCopy = null;
        }

        if (item == null)
        {
            return;
        }
        goCopy = NGUITools.AddChild(gameObject, item.gameObject);
        goCopy.GetComponent<UISprite>().depth = 4;
        goCopy.GetComponent<UISprite>().SetDimensions(84, 84);
        Destroy(goCopy.GetComponent<BoxCollider>());
    }

    public GameObject goLableQuestionMark;
    private GameObject goCopy;
}
