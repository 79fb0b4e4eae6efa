/*
 * Spawns and swaps the house model for each stage and shows the floors already built on it.
 * MakeHouse picks prefab house1 to house4 for stages 1 to 4 and hides the current house. It then
 * instantiates a fresh copy at floor 0, reactivates the cached instance for that stage, or
 * instantiates one and calls BuildFloor to show the built floors. BuildFloor works on
 * currentHouse, so currentHouse has to be set before it is called, and it then saves progress
 * through GameManager. PlayBuild forwards the build animation to the current house.
 */
using UnityEngine;

/// <summary>
/// 하우스 매니저.
/// </summary>
public class HouseManager : ObjectBase 
{
	/// <summary>
	/// Set in Awake, so the last HouseManager to wake is the one everyone reaches.
	/// </summary>
	public static HouseManager Instance;

	public int CurrentStage;

	public Transform houseSite;

	public HouseObject house1;
	public HouseObject house2;
	public HouseObject house3;
	public HouseObject house4;

	/// <summary>
	/// The current house.
	/// </summary>
	public HouseObject currentHouse;

	private int m_currentStage;
	private int m_currentFloor;

	/// <summary>
	/// One cached instance per stage. Returning to a stage above floor 0 reuses the same object
	/// along with its active floors.
	/// </summary>
	private HouseObject ho1;
	private HouseObject ho2;
	private HouseObject ho3;
	private HouseObject ho4;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// 집 짓기.
	/// </summary>
	/// <param name="stage">현재 스테이지</param>
	/// <param name="floor">현재 층수</param>
	public void MakeHouse(int stage , int floor , bool isReset=false)
	{
		m_currentStage = stage;
		m_currentFloor = floor;
		if(m_currentStage == 1)
		{
			// 리셋일 경우
			if(isReset)
			{
				// 현재 몸체가 있을 경우
				if(currentHouse != null)
				{
					// Reset only acts when a house already exists. It hides that house, spawns a
					// fresh stage-1 house with no floors and sets GameManager's floor to 0.
					currentHouse.gameObject.SetActive(false);
					ho1 = Instantiate(house1,houseSite.position,Quaternion.identity) as HouseObject;
					currentHouse = ho1;
					BuildFloor(0);
					GameManager.Instance.SetFloor(0);
				}
			}
			else
			{
				// 현재 몸체가 있을 경우
				if(currentHouse != null)
				{
					currentHouse.gameObject.SetActive(false);
					// Floor 0 is a fresh start, so a new copy replaces the cached one instead of
					// reusing it.
					if(m_currentFloor == 0)
					{
						ho1 = Instantiate(house1,houseSite.position,Quaternion.identity) as HouseObject;
						currentHouse = ho1;
					}
					else
					{
						// A cached house already shows its floors, so it is only reactivated,
						// without calling BuildFloor.
						if(ho1 != null)
						{
							ho1.gameObject.SetActive(true);
							currentHouse = ho1;
							currentHouse.gameObject.SetActive(true);
						}
						else
						{
							ho1 = Instantiate(house1,houseSite.position,Quaternion.identity) as HouseObject;
							currentHouse = ho1;
							BuildFloor(m_currentFloor);
						}
					}
				}
				// 몸체가 없을 경우
				else
				{
					if(m_currentFloor == 0)
					{
						ho1 = Instantiate(house1,houseSite.position,Quaternion.identity) as HouseObject;
						currentHouse = ho1;
					}
					else
					{
						ho1 = Instantiate(house1,houseSite.position,Quaternion.identity) as HouseObject;
						currentHouse = ho1;
						BuildFloor(m_currentFloor);
					}
				}
			}
		}
		else if(m_currentStage == 2)
		{
			// 현재 몸체가 있을 경우
			if(currentHouse != null)
			{
				currentHouse.gameObject.SetActive(false);
				if(m_currentFloor == 0)
				{
					ho2 = Instantiate(house2,houseSite.position,Quaternion.identity) as HouseObject;
					currentHouse = ho2;
				}
				else
				{
					if(ho2 != null)
					{
						ho2.gameObject.SetActive(true);
						currentHouse = ho2;
						currentHouse.gameObject.SetActive(true);
					}
					else
					{
						ho2 = Instantiate(house2,houseSite.position,Quaternion.identity) as HouseObject;
						currentHouse = ho2;
						BuildFloor(m_currentFloor);
					}
				}
			}
			// 몸체가 없을 경우
			else
			{
				// Unlike stage 1, stages 2 to 4 call BuildFloor here even at floor 0. That shows
				// no floors but still runs the save or pointer check.
				ho2 = Instantiate(house2,houseSite.position,Quaternion.identity) as HouseObject;
				currentHouse = ho2;
				BuildFloor(m_currentFloor);
			}
		}
		else if(m_currentStage == 3)
		{
			// 현재 몸체가 있을 경우
			if(currentHouse != null)
			{
				currentHouse.gameObject.SetActive(false);
				if(m_currentFloor == 0)
				{
					ho3 = Instantiate(house3,houseSite.position,Quaternion.identity) as HouseObject;
					currentHouse = ho3;
				}
				else
				{
					if(ho3 != null)
					{
						ho3.gameObject.SetActive(true);
						currentHouse = ho3;
						currentHouse.gameObject.SetActive(true);
					}
					else
					{
						ho3 = Instantiate(house3,houseSite.position,Quaternion.identity) as HouseObject;
						currentHouse = ho3;
						BuildFloor(m_currentFloor);
					}
				}
			}
			// 몸체가 없을 경우
			else
			{
				ho3 = Instantiate(house3,houseSite.position,Quaternion.identity) as HouseObject;
				currentHouse = ho3;
				BuildFloor(m_currentFloor);
			}
		}
		else if(m_currentStage == 4)
		{
			// 현재 몸체가 있을 경우
			if(currentHouse != null)
			{
				currentHouse.gameObject.SetActive(false);
				if(m_currentFloor == 0)
				{
					ho4 = Instantiate(house4,houseSite.position,Quaternion.identity) as HouseObject;
					currentHouse = ho4;
				}
				else
				{
					if(ho4 != null)
					{
						ho4.gameObject.SetActive(true);
						currentHouse = ho4;
						currentHouse.gameObject.SetActive(true);
					}
					else
					{
						ho4 = Instantiate(house4,houseSite.position,Quaternion.identity) as HouseObject;
						currentHouse = ho4;
						BuildFloor(m_currentFloor);
					}
				}
			}
			// 몸체가 없을 경우
			else
			{
				ho4 = Instantiate(house4,houseSite.position,Quaternion.identity) as HouseObject;
				currentHouse = ho4;
				BuildFloor(m_currentFloor);
			}
		}

		currentHouse.transform.parent = houseSite;
	}

	/// <summary>
	/// Activates the first floor objects up to the given count, e.g. floor 3 turns on
	/// floorObjects[0] to [2]. Zero, negatives and values above 5 activate nothing. It never hides
	/// floors, so floors that are already shown stay visible.
	/// </summary>
	public void BuildFloor(int floor)
	{
		switch(floor)//현재 몇층?
		{
		default:
		case 0:
			break;
		case 1:
			currentHouse.floorObjects[0].gameObject.SetActive(true);
			break;
		case 2:
			for(int i=0; i<2; i++)
				currentHouse.floorObjects[i].gameObject.SetActive(true);
			break;
		case 3:
			for(int i=0; i<3; i++)
				currentHouse.floorObjects[i].gameObject.SetActive(true);
			break;
		case 4:
			for(int i=0; i<4; i++)
				currentHouse.floorObjects[i].gameObject.SetActive(true);
			break;
		case 5:
			for(int i=0; i<5; i++)
				currentHouse.floorObjects[i].gameObject.SetActive(true);
			break;
		}

		// Below GameManager.maxFloors progress is saved. At or above it the tutorial dig pointer
		// is hidden instead and nothing is saved.
		if(floor < GameManager.maxFloors)
		{
			GameManager.Instance.SaveData();
		}
		else
		{
			Tutorial.Instance.digPointer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// floor is 1-based, because HouseObject.PlayBuildFloor animates floorObjects[floor - 1].
	/// </summary>
	public void PlayBuild(int floor)
	{
		currentHouse.PlayBuildFloor(floor);
	}
}
