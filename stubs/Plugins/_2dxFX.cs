// Stand-in for the 2DxFX sprite-effects plugin: effect components that keep their settings (no rendering here).
using UnityEngine;

public class _2dxFX_Fire : MonoBehaviour { }
public class _2dxFX_EnergyBar : MonoBehaviour { public float BarProgress; }
