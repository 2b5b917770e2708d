/*
 * Serializable single-mode stage settings: distance range, scene names, bullet, time and stage
 * limits, and wind range.
 */
using System;

[Serializable]
public class SingleModeData
{
	public int index;

	public int distStart;

	public int distEnd;

	public string stagePrefName;

	public string mapSceneName;

	public int limitBullet;

	public int limitTime;

	public float windMin;

	public float windMax;

	public int limitStage;
}
