/*
 * Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass) and for the Android
 * activity that hosts the game and owns its menu; neither is the real thing. An AndroidJavaObject
 * here wraps a C# object and calls its methods by name; a class's static fields are what the host
 * set with SetStatic.
 */
using System.Collections.Generic;

namespace UnityEngine {

public class AndroidJavaObject {
	private readonly object target;

	public AndroidJavaObject(object target) {
		this.target = target;
	}

	public void Call(string methodName, params object[] args) {
		Call<object>(methodName, args);
	}

	public ReturnType Call<ReturnType>(string methodName, params object[] args) {
		return (ReturnType)target.GetType().GetMethod(methodName).Invoke(target, args);
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	private static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
	private readonly string className;

	public AndroidJavaClass(string className) : base(null) {
		this.className = className;
	}

	public FieldType GetStatic<FieldType>(string fieldName) {
		return (FieldType)statics[className + "." + fieldName];
	}

	public void SetStatic<FieldType>(string fieldName, FieldType value) {
		statics[className + "." + fieldName] = value;
	}
}

}

/// <summary>
/// The activity around the game: the menu sets the mode and the wish for a new game, and the
/// game's calls change what it shows and the scores it keeps.
/// </summary>
public class GameActivity {
	public int gameModel;
	public bool newGame;
	public bool soundOn = true;
	public bool menuShown = true;
	public bool featureViewShown;
	public readonly SortedDictionary<int, int> highScores = new SortedDictionary<int, int>();

	public int getGameModel() { return gameModel; }
	public bool getSoundVolume() { return soundOn; }
	public bool isNewGame() { return newGame; }
	public void notNewGame() { newGame = false; }
	public void hideMainMenu() { menuShown = false; }
	public void backToMenu() { menuShown = true; }
	public void showFeatureView() { featureViewShown = true; }
	public void hideFeatureView() { featureViewShown = false; }
	public void setHighScore(int key, int score) { highScores[key] = score; }
}
