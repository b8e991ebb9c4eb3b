/*
 * Checks scene changes and the scene-level behaviours that drive them, using the build order
 * Scene0 to Nursery at indices 0 to 7. back and androidSettings build the objects those behaviours
 * need. Since loading a scene destroys every root object that is not kept, finding a DataPasser or
 * AndroidSettings after a load shows it survived the load. Other tests cover the restart button,
 * the sated action, first play, restoring lost data and the timing of random effects.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneFlowTests : EngineTest {
	/// <summary>
	/// Builds a DataPasser holding pot 2 and the name "Fern", and a Back with one object to delete.
	/// It then runs one frame so both have started.
	/// </summary>
	static Back back(DataPasser.Process process) {
		DataPasser dataPasser = add<DataPasser>();
		dataPasser.process = process;
		dataPasser.chosenPot = 2;
		dataPasser.chosenName = "Fern";
		Back back = add<Back>();
		back.objectsThatWantDeletion = new[] { new GameObject("Leftover") };
		frames();
		return back;
	}

	static AndroidSettings androidSettings() {
		AndroidSettings settings = add<AndroidSettings>();
		// Gives the settings an inactive close-app canvas as a child, so the tests can watch the
		// close prompt appear.
		settings.closeAppCanvas = new GameObject("CloseAppCanvas");
		settings.closeAppCanvas.transform.parent = settings.transform;
		settings.closeAppCanvas.SetActive(false);
		return settings;
	}

	[Fact]
	public void Back_from_name_selection_in_a_repot_undoes_the_choices_and_returns_to_index_6() {
		// NameSelection has index 5. Back in a repot goes to index 6, Pot, resets the chosen pot
		// to -1 and the name to "", and deactivates the leftover object.
		SceneManager.LoadScene("NameSelection");
		Back b = back(DataPasser.Process.REPOT);
		GameObject leftover = b.objectsThatWantDeletion[0];
		b.backPressed();
		DataPasser dataPasser = UnityEngine.Object.FindObjectOfType<DataPasser>();
		Assert.Equal((-1, ""), (dataPasser.chosenPot, dataPasser.chosenName));
		Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
		Assert.False(leftover.activeInHierarchy);
	}

	[Fact]
	public void Back_in_a_plain_flow_loads_the_previous_index_and_keeps_the_choices() {
		// Back from PlantSelection (index 4) loads index 3, and the DataPasser carries its chosen
		// pot through that load.
		SceneManager.LoadScene("PlantSelection");
		back(DataPasser.Process.NONE).backPressed();
		Assert.Equal("PotSelection", scene);
		Assert.Equal(2, UnityEngine.Object.FindObjectOfType<DataPasser>().chosenPot);
	}

	[Fact]
	public void Escape_in_the_nursery_loads_the_pot_and_in_a_selection_scene_presses_back() {
		SceneManager.LoadScene("Nursery");
		androidSettings();
		press(KeyCode.Escape);
		Assert.Equal("Pot", scene);
		// Escape from PotSelection (index 3) acts as back and loads index 2, Scene2.
		SceneManager.LoadScene("PotSelection");
		back(DataPasser.Process.NONE);
		press(KeyCode.Escape);
		Assert.Equal("Scene2", scene);
	}

	[Fact]
	public void Escape_in_the_pot_steps_the_ui_back_and_toggles_the_prompt_only_from_the_top() {
		SceneManager.LoadScene("Pot");
		AndroidSettings settings = androidSettings();
		UIManager uiManager = add<UIManager>();
		uiManager.state = UIManager.State.REPLENISH;
		// From REPLENISH, escape only steps the UI back to OPEN_MENU. From PRESELECTION it shows
		// the close prompt, and one more frame without a new press keeps it shown.
		press(KeyCode.Escape);
		Assert.Equal(UIManager.State.OPEN_MENU, uiManager.state);
		Assert.False(settings.closeAppCanvas.activeSelf);
		uiManager.state = UIManager.State.PRESELECTION;
		press(KeyCode.Escape);
		Assert.True(settings.closeAppCanvas.activeSelf);
		frames();
		Assert.True(settings.closeAppCanvas.activeSelf);
	}

	[Fact]
	public void Android_settings_keep_the_screen_awake_across_scenes() {
		SceneManager.LoadScene("Pot");
		androidSettings();
		frames();
		// The settings object survives into the nursery, with the screen set never to sleep and
		// not full screen.
		SceneManager.LoadScene("Nursery");
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(Screen.fullScreen);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<AndroidSettings>());
	}

	[Fact]
	public void Back_to_load_level_loads_the_pot() {
		add<BackToLoadLevel>().loadPotScene();
		Assert.Equal("Pot", scene);
	}

	[Fact]
	public void Restart_button_shows_only_when_every_plant_is_dead_and_restarting_opens_pot_selection() {
		SceneManager.LoadScene("Pot");
		add<DataPasser>();
		RestartPotConfirmation restart = add<RestartPotConfirmation>();
		restart.plantParent = new GameObject("Plants");
		add<Plant>(restart.plantParent).isDead = true;
		Plant living = add<Plant>(restart.plantParent);
		restart.button = new GameObject("Button");
		// Seven frames with one living plant leave the button hidden. Once that plant dies, six
		// frames are enough to show it.
		frames(7);
		Assert.False(restart.button.activeSelf);
		living.isDead = true;
		frames(6);
		Assert.True(restart.button.activeSelf);
		// Restarting marks the DataPasser's process as RESTART and loads PotSelection.
		restart.beginRestartProcess();
		Assert.Equal(DataPasser.Process.RESTART, UnityEngine.Object.FindObjectOfType<DataPasser>().process);
		Assert.Equal("PotSelection", scene);
	}

	[Fact]
	public void Sated_action_fires_once_all_plants_reach_water_35() {
		DoActionWhenAllPlantsAreSated sated = add<DoActionWhenAllPlantsAreSated>();
		sated.plantParent = new GameObject("Plants");
		// A water level of exactly 35 counts as sated and 34.9 does not. The action fires once, in
		// the first frame after both plants reach 35.
		add<Plant>(sated.plantParent).water = 35;
		Plant thirsty = add<Plant>(sated.plantParent);
		thirsty.water = 34.9f;
		int fired = 0;
		sated.action = new UnityEngine.Events.UnityEvent();
		sated.action.AddListener(() => fired++);
		frames();
		Assert.Equal(0, fired);
		thirsty.water = 35;
		frames();
		Assert.Equal(1, fired);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void First_play_hides_and_shows_its_targets(bool firstPlay) {
		DataPasser dataPasser = add<DataPasser>();
		// A returning player is modelled by giving the DataPasser a last free seedling time, to
		// match the flag passed to setup.
		if (!firstPlay)
			dataPasser.lastFreeSeedling = DateTime.Now;
		DisableIfFirstPlay disable = add<DisableIfFirstPlay>();
		disable.targets = new[] { new GameObject("Shop") };
		FirstTimeUserExperience experience = add<FirstTimeUserExperience>();
		GameObject tutorial = new GameObject("Tutorial");
		tutorial.SetActive(false);
		experience.enableIfFirstPlay = new[] { tutorial };
		frames();
		experience.setup(firstPlay);
		// On first play the targets are hidden, the tutorial is shown and the experience stays
		// enabled. Otherwise the reverse holds.
		Assert.Equal(!firstPlay, disable.targets[0].activeSelf);
		Assert.Equal(firstPlay, tutorial.activeSelf);
		Assert.Equal(firstPlay, experience.enabled);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Lost_data_recap_restores_the_backup_and_clears_the_purchasing_folder(bool backup) {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// Points persistent data at a fresh temporary folder and creates
		// Unity/UnityPurchasing/Receipts in it. The test keeps the UnityPurchasing path so it can
		// check later that the folder was removed.
		string purchasing = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Unity", "UnityPurchasing", "Receipts")).Parent.FullName;
		if (backup)
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "playerPrefsBackup.txt"), new[] { "seeds=7", "lockFern=1" });
		add<LostDataRecap>();
		frames();
		Assert.Equal(backup ? 7 : 0, PlayerPrefs.GetInt("seeds"));
		Assert.Equal(backup ? 1 : 0, PlayerPrefs.GetInt("lockFern"));
		// The purchasing folder is removed whether or not a backup existed.
		Assert.False(Directory.Exists(purchasing));
	}

	[Theory]
	[InlineData(-1, -1)]
	[InlineData(1, 1)]
	public void Random_effect_clears_once_its_20_minutes_are_over(int minutesLeft, int expectedEvent) {
		// The next event time is stored as an invariant-culture date. One minute in the past
		// clears the current event to -1 and replaces that time. One minute ahead keeps event 1
		// and shows effect 1.
		string next = DateTime.Now.AddMinutes(minutesLeft).ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetInt("currentEvent", 1);
		PlayerPrefs.SetString("nextRandomEvent", next);
		RandomEffectManager manager = add<RandomEffectManager>();
		manager.effects = new[] { new RandomEffectManager.RandomEffect { instance = new GameObject("Rain") }, new RandomEffectManager.RandomEffect { instance = new GameObject("Fireflies") } };
		frames();
		Assert.Equal(expectedEvent, PlayerPrefs.GetInt("currentEvent"));
		Assert.Equal(expectedEvent == 1, manager.effects[1].instance.activeSelf);
		Assert.False(manager.effects[0].instance.activeSelf);
		Assert.Equal(expectedEvent == 1, PlayerPrefs.GetString("nextRandomEvent") == next);
	}
}
