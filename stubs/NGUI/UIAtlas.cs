// Stands in for NGUI's UIAtlas: the sprite sheet a UISprite draws from; only its name is kept.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
