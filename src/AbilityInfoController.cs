/*
 * Draws power, spin and accuracy as bars filled out of 100, with percentage labels, and can
 * overlay a second set of back bars that preview changed values. SetLineGraph must be called
 * first. It stores the base values that SetBackLine compares against, resets the labels to white
 * and hides the back bars.
 */
using UnityEngine;

public class AbilityInfoController : MonoBehaviour 
{
	public UISprite powerLine;
	public UISprite spinLine;
	public UISprite accuracyLine;
	public UISprite backPowerLine;
	public UISprite backSpinLine;
	public UISprite backAccuracyLine;
	public UILabel powerLabel;
	public UILabel spinLabel;
	public UILabel accuracyLabel;

	private int oriPower;
	private int oriSpin;
	private int oriAccuracy;

	public void SetLineGraph(int power, int spin, int accuracy)
	{
		oriPower = power; oriSpin = spin; oriAccuracy = accuracy;

		powerLine.fillAmount = oriPower / 100f;
		spinLine.fillAmount = oriSpin / 100f;
		accuracyLine.fillAmount = oriAccuracy / 100f;

		powerLabel.color = spinLabel.color = accuracyLabel.color = Color.white;

		powerLabel.text = power + "%";
		spinLabel.text = spin + "%";
		accuracyLabel.text = accuracy + "%";

		backPowerLine.gameObject.SetActive(false);
		backSpinLine.gameObject.SetActive(false);
		backAccuracyLine.gameObject.SetActive(false);
	}
	public void SetBackLine(int changePower, int changeSpin, int changeAccuracy)
	{
		// A drop below the base turns the bar and label red. The next block overrides this with
		// the hex color when the value rises, so an unchanged value stays white.
		backPowerLine.color = powerLabel.color = (changePower < oriPower) ? Color.red : Color.white;
		backSpinLine.color = spinLabel.color = (changeSpin < oriSpin) ? Color.red : Color.white;
		backAccuracyLine.color = accuracyLabel.color = (changeAccuracy < oriAccuracy) ? Color.red : Color.white;

		backPowerLine.color = powerLabel.color = (changePower > oriPower) ? NGUIMath.HexToColor(0x00C0FFFF) : powerLabel.color;
		backSpinLine.color = spinLabel.color = (changeSpin > oriSpin) ? NGUIMath.HexToColor(0x00C0FFFF) : spinLabel.color;
		backAccuracyLine.color = accuracyLabel.color = (changeAccuracy > oriAccuracy) ? NGUIMath.HexToColor(0x00C0FFFF) : accuracyLabel.color;

		// Values are percentages: 75 gives a fill of 0.75. Nothing clamps values outside 0–100.
		backPowerLine.fillAmount = changePower / 100f;
		backSpinLine.fillAmount = changeSpin / 100f;
		backAccuracyLine.fillAmount = changeAccuracy / 100f;

		powerLabel.text = changePower + "%";
		spinLabel.text = changeSpin + "%";
		accuracyLabel.text = changeAccuracy + "%";

		// A back bar appears only where the value differs from the stored base. For example, a
		// change of 75 against a base of 60 shows the bar.
		backPowerLine.gameObject.SetActive(!(changePower == oriPower));
		backSpinLine.gameObject.SetActive(!(changeSpin == oriSpin));
		backAccuracyLine.gameObject.SetActive(!(changeAccuracy == oriAccuracy));
	}
}
