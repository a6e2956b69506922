// Stand-in for the Energy Bar Toolkit's bar: only the value, with no drawing.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueCurrent;
    public override string ToString() { return "EnergyBar " + valueCurrent; }
}
