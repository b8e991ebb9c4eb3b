/*
 * Checks small UI behaviours by building each component, setting its fields and asserting on what
 * it changes. The behaviours are a photo's lazy texture load, alpha throbbing, plant choice, the
 * deletion prompt's text, opened links written to the console, animation speed and the nursery
 * promotion count.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UITests : EngineTest {
	[Fact]
	public void Album_photo_reads_its_file_on_first_use_at_the_files_size_and_tries_again_after_a_failure() {
		string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "photo.png");
		AlbumPhoto photo = new AlbumPhoto(file);
		// The file does not exist yet, so the first read throws. Once it is written, the texture
		// takes the file's size and path.
		Assert.Throws<FileNotFoundException>(() => photo.texture2D);
		// A 3 x 2 PNG.
		File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR42mP4z8AAQQxwFgBB0gX7b/EWxwAAAABJRU5ErkJggg=="));
		ExtendedTexture2D texture = photo.texture2D;
		Assert.Equal((3, 2, file), (texture.pic.width, texture.pic.height, texture.location));
		File.Delete(file);
		// The file is gone, yet the same texture comes back, so it is cached after the first read.
		// After unload the next access reads the file again and fails.
		Assert.Same(texture, photo.texture2D);
		photo.unload();
		Assert.True(texture.pic == null);
		Assert.Throws<FileNotFoundException>(() => photo.texture2D);
	}

	[Fact]
	public void Alpha_throbs_between_about_0_6_and_1_while_the_replenish_ui_is_open() {
		AlphaThrob throb = add<AlphaThrob>();
		Image image = throb.gameObject.AddComponent<Image>();
		throb.replenishUI = new GameObject("ReplenishUI");
		throb.speed = 0.1f;
		throb.value = 0.1f;
		// The minimum starts at 1 and the maximum at 0, so the first sample sets both.
		float min = 1, max = 0;
		for (int i = 0; i < 20; i++) {
			frames();
			min = Math.Min(min, image.color.a);
			max = Math.Max(max, image.color.a);
		}
		Assert.InRange(min, 0.5f, 0.6f);
		Assert.InRange(max, 1, 1.1f);
		// With the replenish UI hidden the alpha stops changing after the next frame.
		throb.replenishUI.SetActive(false);
		frames();
		float stopped = image.color.a;
		frames(3);
		Assert.Equal(stopped, image.color.a);
	}

	[Fact]
	public void Choosing_a_plant_shrinks_the_previous_choice_and_shows_the_new_name() {
		ReplenishUI replenishUI = add<ReplenishUI>();
		Text plantName = add<Text>();
		Choose choose(string givenName) {
			// Each choice needs a RectTransform, because selecting resizes it through sizeDelta.
			Choose choice = new GameObject(givenName, typeof(RectTransform)).AddComponent<Choose>();
			(choice.replenishUI, choice.plantName, choice.givenName) = (replenishUI, plantName, givenName);
			return choice;
		}
		Choose fern = choose("Fern"), ivy = choose("Ivy");
		fern.select();
		ivy.select();
		// The earlier choice shrinks to a height of 70, and the new one has a width of 90.
		Assert.Equal((70f, 90f), (fern.GetComponent<RectTransform>().sizeDelta.y, ivy.GetComponent<RectTransform>().sizeDelta.x));
		Assert.Equal("Ivy", plantName.text);
		Assert.Same(ivy, replenishUI.selectedPlant);
	}

	[Theory]
	[InlineData("", "Pteridium")]
	[InlineData("Fred", "Fred")]
	public void Deletion_confirmation_shows_the_personal_name_or_else_the_scientific_one(string personalName, string shown) {
		Plant plant = add<Plant>();
		(plant.scientificName, plant.personalName, plant.uiSprite) = ("Pteridium", personalName, new Sprite());
		ConfirmPlantDeletionUI confirm = add<ConfirmPlantDeletionUI>();
		(confirm.plantName, confirm.graphic) = (add<Text>(), add<Image>());
		confirm.setup(plant);
		Assert.Equal(shown, confirm.plantName.text);
		Assert.Same(plant.uiSprite, confirm.graphic.sprite);
	}

	[Fact]
	public void Links_open_the_given_address_and_the_store_page() {
		StringWriter console = new StringWriter();
		TextWriter original = Console.Out;
		// Opened links are written to the console, so the test captures it and restores it before
		// asserting.
		Console.SetOut(console);
		GoToURL link = add<GoToURL>();
		link.goToURL("https://example.org/help");
		link.rateThisApp();
		Console.SetOut(original);
		Assert.Contains("OpenURL: https://example.org/help", console.ToString());
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", console.ToString());
	}

	[Fact]
	public void Animation_speed_is_set_on_start() {
		ChangeAnimSpeedTo change = add<ChangeAnimSpeedTo>();
		// The Animator is added before the first frame, so it is there when the speed is set at
		// start.
		change.gameObject.AddComponent<Animator>();
		change.newspeed = 2.5f;
		frames();
		Assert.Equal(2.5f, change.GetComponent<Animator>().speed);
	}

	[Fact]
	public void Nursery_promo_count_hides_its_display_and_redeems_nothing() {
		AppOfTheDayNurseryCount count = add<AppOfTheDayNurseryCount>();
		count.display = new GameObject("Display");
		frames();
		Assert.False(count.display.activeSelf);
		// All three redeem checks return false, even for a default argument.
		Assert.False(AppOfTheDayNurseryCount.canRedeem() || AppOfTheDayNurseryCount.redeemRandom() || AppOfTheDayNurseryCount.redeemSpecific(default));
	}
}
