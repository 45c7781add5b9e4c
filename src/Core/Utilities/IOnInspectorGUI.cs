// Marks a component or asset whose custom inspector calls into it (marker only at runtime).
public interface IOnInspectorGUI
{
}
