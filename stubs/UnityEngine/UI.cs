// The stand-in's UI components: see Engine.cs.
namespace UnityEngine.UI;

public class Text : Component { public string text = string.Empty; }
public class Slider : Component { public float value; }
public class Dropdown : Component { public int value; }
public class Image : Component { public Sprite sprite; }
