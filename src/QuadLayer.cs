/*
 * Shifts a quad's texture x offset in proportion to the followed camera's x position on each
 * playing update, using the base class's OnInit and OnPlaying hooks.
 */
using UnityEngine;

public class QuadLayer : SpecialComponentBase
{
    MeshRenderer thisMeshrenderer;
    public float speedFollow;
    protected override void OnInit()
    {
        thisMeshrenderer = gameObject.GetComponent<MeshRenderer>();
    }
    protected override void OnPlaying()
    {
        ChangeOffsetXFollow();
    }
    private void ChangeOffsetXFollow()
    {
        Vector2 tempOffset = thisMeshrenderer.material.mainTextureOffset;
        // The offset is absolute, not cumulative: a camera at x=200 with speedFollow 2 gives an
        // offset of 0.4.
        tempOffset.x = CameraFollow.Instance.transform.position.x * speedFollow * 0.001f;
        thisMeshrenderer.material.mainTextureOffset = tempOffset;
    }
}
