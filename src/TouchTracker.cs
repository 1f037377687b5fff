using UnityEngine;

/// <summary>
/// Follows one finger from the frame it touches down. A finger that comes down on the accelerate
/// or brake button holds it until the tracker ends; one on either half of the gear button switches
/// that gear once.
/// </summary>
public class TouchTracker
{
	public int fingerId;
	public bool isDirty;
	private bool holdsAccelerate;
	private bool holdsBrake;

	public TouchTracker(Touch touch)
	{
		fingerId = touch.fingerId;
		isDirty = true;
		// Touch positions run up from the bottom and the button rects down from the top, so y is
		// flipped before the test.
		Vector2 guiPosition = new Vector2(touch.position.x, Screen.height - touch.position.y);
		if(GamePlayGUI.AccelerateBtnRect.Contains(guiPosition))
		{
			holdsAccelerate = true;
			GamePlayGUI.Accelerate = true;
		}
		else if(GamePlayGUI.BrakeBtnRect.Contains(guiPosition))
		{
			holdsBrake = true;
			GamePlayGUI.Brake = true;
		}
		else if(GamePlayGUI.GearFRRect.Contains(guiPosition))
		{
			// 1 asks ShowGUI for the gear sound, 2 for the power gear sound.
			GamePlayGUI.GearForward = !GamePlayGUI.GearForward;
			GamePlayGUI.GearChanged = 1;
		}
		else if(GamePlayGUI.Gear4WDRect.Contains(guiPosition))
		{
			GamePlayGUI.Gear4WD = !GamePlayGUI.Gear4WD;
			GamePlayGUI.GearChanged = 2;
		}
	}

	public void Update(Touch touch)
	{
		isDirty = true;
	}

	public void Clean()
	{
		isDirty = false;
	}

	/// <summary>
	/// Lets go of the button this finger holds, whether it lifted or was lost.
	/// </summary>
	public void End()
	{
		if(holdsAccelerate)
			GamePlayGUI.Accelerate = false;
		if(holdsBrake)
			GamePlayGUI.Brake = false;
	}
}
