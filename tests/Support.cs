/*
 * Gives each xUnit test a fresh game state. The constructor points Host at a new temporary prefs
 * file, installs the level builder, nulls static self-typed and delegate fields across the game
 * assembly, then clears language caches. Dispose deletes that prefs file. Tests run one at a time
 * because all this state is global.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A unique file per test instance, so no test reads options another test saved.
	/// </summary>
	readonly string _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		Host.Reset(_prefs);
		Host.levels = Program.BuildLevels;
		// Clears singleton-style fields (a static field typed as its own class) and static
		// delegates, leaving readonly and const fields and open generic types untouched.
		foreach (Type t in typeof(Intro).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly && !f.IsLiteral && !t.IsGenericTypeDefinition && (f.FieldType == t || typeof(Delegate).IsAssignableFrom(f.FieldType)))
					f.SetValue(null, null);
		typeof(LangUtil).GetField("_currentLang", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, string.Empty);
		BonusLevels.bonusLevels = new BonusLevelMetaData[5];
		LangUtil.phrases = null;
		LangUtil.campaignNames = null;
		LangUtil.levelNames = null;
		LangUtil.achievementNames = null;
		LanguageReferences.currFont = null;
		LanguageReferences.currMaterial = null;
	}

	public void Dispose()
	{
		File.Delete(_prefs);
	}

	/// <summary>
	/// Checks the options a first launch must write: play count of one, the given language, and
	/// sound and music both on.
	/// </summary>
	protected static void AssertFirstLaunchSetUp(string language)
	{
		Assert.Equal(1, UserData.Instance.GetIntOption(UserData.PlayCount));
		Assert.Equal(language, UserData.Instance.GetStringOption("LANGUAGE"));
		Assert.True(UserData.Instance.GetBoolOption("OPTION_SOUNDFX") && UserData.Instance.GetBoolOption("OPTION_MUSIC"));
		Assert.Equal(2, UserData.Instance.GetIntOption("DISPLAY_QUALITY"));
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
	}

	protected static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// Without a parent the object stays at the scene root.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static T Make<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}
}
