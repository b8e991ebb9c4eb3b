/// <summary>
/// The plant varieties; no script names one yet.
/// </summary>
public enum PlantType {
}
