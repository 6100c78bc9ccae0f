// Stand-in for the 2DxFX sprite-effects plugin: effect components that keep their settings (no rendering here).
using UnityEngine;

public class _2dxFX_Fire : MonoBehaviour { public float _Alpha = 1; }
public class _2dxFX_EnergyBar : MonoBehaviour { public float BarProgress; public float _Alpha = 1; }
