/*
 * Checks every 30th frame. In EndlessSuicide the round ends when motivation reaches zero. In
 * SuddenSuicide it ends once at least one jumper has appeared and none is left active and alive.
 * Ending means switching to the results screen and destroying this object.
 */
using UnityEngine;

public class WinConditionChecker : MonoBehaviour 
{
	private const float _endlessSuicideGameOverMotivation = 0f;
	
	private bool _minJumperCountExceeded;
	
	private void Update()
	{
		if (Time.frameCount % 30 == 0)
		{
			if (GlobalData.CurrentGameMode == GameMode.EndlessSuicide &&
				FireMen.GetMotivation() <= _endlessSuicideGameOverMotivation)
			{
				iGUICode_Ingame.getInstance().SwitchToResult();
				Destroy(gameObject);
			}
			
			else if (GlobalData.CurrentGameMode == GameMode.SuddenSuicide &&
				_minJumperCountExceeded &&
				JumperSpawner.Instance.GetActiveAndAliveJumperCount() <= 0)
			{
				iGUICode_Ingame.getInstance().SwitchToResult();
				Destroy(gameObject);
			}
		
			if (!_minJumperCountExceeded && JumperSpawner.Instance.GetActiveJumperCount() > 0)
			{
				_minJumperCountExceeded = true;
			}
		}
	}
}
