// Stand-in for GAFMovieClip, the GAF plug-in's animation player (not the plug-in's code): the
// frame number starts at 1 when the clip is enabled and goes up by one each frame while it runs.
using UnityEngine;

public class GAFMovieClip : MonoBehaviour
{
	private uint currentFrame = 1;

	private void OnEnable()
	{
		currentFrame = 1;
	}

	private void Update()
	{
		currentFrame++;
	}

	public uint getCurrentFrameNumber()
	{
		return currentFrame;
	}

	public void setCurrentFrameNumber(uint frameNumber)
	{
		currentFrame = frameNumber;
	}
}
