// Stand-in for the 2D sprite outline effect: draws nothing; scripts only switch it on and off (enabled).
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
}
