/// <summary>
/// Lists the kinds of tool, of which only Untagged is defined.
/// </summary>
public enum ToolType {
    Untagged
}
