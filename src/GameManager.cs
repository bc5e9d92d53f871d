using UnityEngine;

/// <summary>
/// The game's state for the whole run: created on first access and kept across scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
	static GameManager instance;
	public bool IsFirstTime = true;
	public int selectedMode;
	public int currentLevel;

	public static GameManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameObject("GameManager").AddComponent<GameManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
