/*
 * Fills one achievement list row with the title, the description, a green or red sprite for
 * completed or not, and a current/target progress text unless the type is boolean.
 */
using UnityEngine;

public class TAchievementListItem : MonoBehaviour 
{
	public tk2dTextMesh text_title;
	public tk2dTextMesh text_description;
	public tk2dTextMesh text_progress;
	public tk2dSprite sp_checked;

	void Start() 
	{
	
	}
	public void CreateAt(int i, Vector3 _initial_pos, AchievementData _ach)
	{
		// Row 3 sits 0.84 units below the template position.
		transform.localPosition = TTools.V3Clone(_initial_pos) - new Vector3(0,0.28f * i,0f);

		text_title.text = _ach.Title;
		text_description.text = _ach.Description;


		string sprite_name  = _ach.IsCompleted ? "bubble_green" : "bubble_red" ;
		sp_checked.SetSprite(sprite_name);
		if(_ach.Type == TAchievement.ACHIVEMENT_TYPE.TBOOL)
		{
			return;
		}

		text_progress.text = _ach.CurrentValue + "/" + _ach.TargetValue;
	
	}
}
