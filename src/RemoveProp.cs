/*
 * Trigger volume that releases props it touches with SetUse(false) and counts removals per listed
 * type. The counts are saved under each type's name when GameMain raises GameEnd_Event. With an
 * empty propType list every prop is released and nothing is counted.
 */
using UnityEngine;

public class RemoveProp : MonoBehaviour {
	
	public PropType[] propType;
	public int[] removeNumber;
	
	public GameMain gameMain;
	
	// Use this for initialization
	void Awake () {
		gameMain.GameEnd_Event += GameEnd;
	}
	
	void Start () 
	{
		removeNumber = new int[propType.Length];
		
		for (int i = 0; i < propType.Length; i++)
		{
			// Counts resume from the saved value; the key is the enum name, the same one GameEnd
			// writes.
			removeNumber[i] = PlayerPrefs.GetInt("" + propType[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider Other)
	{
		Prop prop = Other.GetComponent<Prop>();
		if(prop != null)
		{
			if(propType.Length == 0)
				prop.SetUse(false);
			
			for (int i = 0; i < propType.Length; i++)
			{
				if(prop.propType == propType[i])
				{
					removeNumber[i] ++ ;
					prop.SetUse(false);
				}
			}
		}
	}
	void GameEnd()
	{
		for (int i = 0; i < removeNumber.Length; i++)
		{
			PlayerPrefs.SetInt(propType[i] + "", removeNumber[i]);
		}
	}
	
	public int GetRemoveNumber(PropType State)
	{
		for (int i = 0; i < propType.Length; i++)
		{
			if(propType[i] == State)
			{
				return removeNumber[i];
			}
		}
		
		return 0;
	}
}
