/*
 * Builds the scrollable achievement list after the manager initializes, cloning the template row
 * once per achievement.
 */
using UnityEngine;

public class TAchievementsList : MonoBehaviour 
{
	public TAchievementListItem prefab_item;
	public tk2dUIScrollableArea scroll_area;

	void Start() 
	{
		// If the manager has already initialized, its event has already fired, so the list is
		// built immediately instead of subscribing.
		if(TAchievementsManager.Instance.Initialized)
		{
			OnManagerInit();
		}
		else
		{
			TAchievementsManager.Instance.OnInitialized += OnManagerInit;
		}
	}

	void OnManagerInit()
	{
		scroll_area.ContentLength = scroll_area.MeasureContentLength();

		float original_container_length = scroll_area.ContentLength;

		int i = 0;
		foreach( AchievementData ach in AchsData.GetAchsList())
		{
			TAchievementListItem item = Instantiate(prefab_item) as TAchievementListItem;
			item.transform.parent = prefab_item.transform.parent;
			item.CreateAt(i,prefab_item.transform.localPosition, ach);
			Debug.Log(AchsData.GetAchDataByKey(ach.IdKey).Description);

			i++;
		}

		
		prefab_item.gameObject.SetActive(false);
		// Content length becomes the measured rows plus 1.5 times the starting length: a start of
		// 2 and a measurement of 5 give 8.
		scroll_area.ContentLength = scroll_area.MeasureContentLength() + original_container_length * 1.5f;
	}
	void Update()
	{
	}
}
