// Stand-in for the 2DxFX asset's colour-tint shader component: it keeps the tint it is given;
// nothing is drawn.
using UnityEngine;

public class _2dxFX_ColorRGB : Behaviour
{
	public float _ColorR = 1f, _ColorG = 1f, _ColorB = 1f, _Alpha = 1f;
}
