// An outline drawn around a mesh in a color (a powered machine's state); outlines of one color share one cached material.
using System.Collections.Generic;
using UnityEngine;

public class QuickOutline : MonoBehaviour
{
    public static bool doSeparateOutlinesToCopyGameObjects = false;
    public static bool replaceWithMeshGeneration = false;
    public static bool tryUseVertexColor = false;

    /// <summary>
    /// The cache is keyed by color, so every outline of one color shares a material. Entries
    /// outlive the components and are dropped only by ClearCachedMaterials.
    /// </summary>
    static Dictionary<Color, Material> _cachedMaterials = new Dictionary<Color, Material>();

    public float OutlineWidth = 2f;

    [SerializeField]
    Color outlineColor = Color.white;

    public Material OutlineMaterial { get; private set; }

    public Color OutlineColor
    {
        get { return outlineColor; }
        // Setting the color swaps in the shared material for the new color at once.
        set
        {
            outlineColor = value;
            UpdateMaterial();
        }
    }

    public static void ClearCachedMaterials()
    {
        _cachedMaterials.Clear();
    }

    void OnEnable()
    {
        UpdateMaterial();
    }

    void UpdateMaterial()
    {
        Material material;
        // A cached material that has been destroyed compares equal to null through Unity's object
        // check. It is then rebuilt and stored again under the same color.
        if (!_cachedMaterials.TryGetValue(outlineColor, out material) || material == null)
        {
            material = new Material(Shader.Find("Custom/Outline Fill"));
            material.color = outlineColor;
            _cachedMaterials[outlineColor] = material;
        }
        OutlineMaterial = material;
    }
}
