using UnityEngine;

/// <summary>
/// The hero inside each level prefab: moves by GameController's input, jumps and falls back to its
/// ground, draws the camera after it, and answers the skill and revive events.
/// </summary>
public class MCController : MonoBehaviour
{
    public float speed;
    public float jumpSpeed;
    public float gravity;
    public Vector3 tinyScale;
    public float tinyCooldown;
    public float invisibleCooldown;
    public GameObject skin;

    float groundY;
    float speedY;
    bool isTiny;
    Vector3 normalScale;

    void Start()
    {
        groundY = transform.position.y;
        normalScale = transform.localScale;
        GameMatchManager.Instance.rebornLocal = transform.position;
        GameMatchManager.Instance.mcLocal = transform.position;
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate += UseSkill;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RebornWithMatch;
    }

    void Update()
    {
        Vector3 position = transform.position;
        position.x += GameController.Instance.sideMove * speed * Time.deltaTime;
        if (GameController.Instance.isJumping)
        {
            GameController.Instance.isJumping = false;
            speedY = jumpSpeed;
        }
        speedY -= gravity * Time.deltaTime;
        position.y += speedY * Time.deltaTime;
        // Landing ends the jumps, so the jump button counts from zero again.
        if (position.y <= groundY && speedY <= 0)
        {
            position.y = groundY;
            speedY = 0;
            GameController.Instance.numberJump = 0;
        }
        transform.position = position;
        GameMatchManager.Instance.mcLocal = position;
        // The camera's body follows the hero at speedFollow; CameraFollow keeps it inside the bounds.
        Vector3 cameraPosition = CameraFollow.Instance.transform.position;
        CameraFollow.Instance.GetComponent<Rigidbody2D>().velocity = new Vector2((position.x - cameraPosition.x) * CameraFollow.Instance.speedFollow,
            (position.y - cameraPosition.y) * CameraFollow.Instance.speedFollow);
        if (!skin.activeSelf && GameController.Instance.timeInvisibleCooldown <= 0)
        {
            skin.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the skill's cooldown before GameController takes it as the maximum of its fill.
    /// </summary>
    void UseSkill(MCEventState.MC_STATE eventparam)
    {
        switch (eventparam)
        {
            case MCEventState.MC_STATE.TINY_SIZE:
                isTiny = !isTiny;
                transform.localScale = isTiny ? tinyScale : normalScale;
                GameController.Instance.timeTinyCooldown = tinyCooldown;
                break;
            case MCEventState.MC_STATE.INVISIBLE:
                GameController.Instance.timeInvisibleCooldown = invisibleCooldown;
                skin.SetActive(false);
                break;
        }
    }

    void RebornWithMatch(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            transform.position = GameMatchManager.Instance.rebornLocal;
            isTiny = false;
            transform.localScale = normalScale;
            skin.SetActive(true);
        }
    }

    void OnDestroy()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= UseSkill;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RebornWithMatch;
    }
}
