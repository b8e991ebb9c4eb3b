/*
 * Checks the partner-app scan and the promotion flag against the installed-package list. Each test
 * clears the list, puts an app with no readable package name first, adds one app, then calls the
 * private scan and compares its answer.
 */
using System.Reflection;
using android.content.pm;
using Xunit;

public class AppOfTheDayTests {
	public AppOfTheDayTests() {
		PackageManager.installed.Clear();
		// An app whose package name cannot be read comes first; the scan skips it and goes on.
		PackageManager.installed.Add(new ApplicationInfo());
	}

	static void install(string packageName, params string[] schemes) => PackageManager.installed.Add(new ApplicationInfo { packageName = packageName, schemes = schemes });

	/// <summary>
	/// Finds the private static scan by reflection and calls it with no arguments. If that method
	/// is renamed, GetMethod returns null and every test here fails with a null reference instead
	/// of a compile error.
	/// </summary>
	static bool partnerFound() => (bool)typeof(AppOfTheDay).GetMethod("isAppTurboUnlockable", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

	[Fact]
	public void The_promotion_is_over_even_with_a_partner_app_installed() {
		install("com.appturbo.appoftheday2015");
		Assert.True(partnerFound());
		Assert.False(AppOfTheDay.isPromo());
	}

	[Theory]
	[InlineData("com.AppTurbo.AppOfTheNight", "https", true)]
	[InlineData("com.example.reader", "appturbo", true)]
	[InlineData("com.example.reader", "https", false)]
	public void The_scan_finds_a_partner_package_in_any_case_or_an_app_that_handles_the_check_uri(string packageName, string scheme, bool found) {
		install(packageName, scheme);
		Assert.Equal(found, partnerFound());
	}
}
