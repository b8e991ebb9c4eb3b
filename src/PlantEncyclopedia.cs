/// <summary>
/// What the nursery knows of a plant: how high the camera looks when zoomed in on it.
/// </summary>
public class PlantEncyclopedia {
	public float zoomInHeight;
}
