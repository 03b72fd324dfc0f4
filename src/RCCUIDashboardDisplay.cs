/*
 * Each frame writes the sibling RCCDashboardInputs values into the labels as whole numbers.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(RCCDashboardInputs))]
public class RCCUIDashboardDisplay : MonoBehaviour {

  RCCDashboardInputs inputs;

  public Text RPMLabel;

  public Text KMHLabel;

  public Text GearLabel;

  void Start()
  {

    inputs = GetComponent<RCCDashboardInputs>();

  }

  void Update () {

    RPMLabel.text = inputs.RPM.ToString("0");
    KMHLabel.text = inputs.KMH.ToString("0");
    // Gear is shown one-based, so gear 0 reads 1, and any negative gear shows R.
    if (inputs.Gear >= 0f)
      GearLabel.text = (inputs.Gear + 1f).ToString("0");
    else
      GearLabel.text = "R";
    
  }

}
