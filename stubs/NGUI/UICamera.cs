// Stands in for NGUI's UICamera: marks the camera that sees the interface; the host delivers input.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
