// Stand-ins for TextMeshPro's text component, and placeholders for the Spine runtime, the Taptic
// plug-in and the Ferr2D terrain package, which src/ only imports or names.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}

namespace Spine.Unity
{
    /// <summary>Placeholder: src/ only imports this namespace.</summary>
    public class SkeletonAnimation { }
}

namespace TapticPlugin
{
    /// <summary>Placeholder: src/ only imports this namespace.</summary>
    public static class TapticManager { }
}

public enum Ferr2DT_TerrainDirection { Top }
