/*
 * Keeps a 2D camera, moved by its own Rigidbody2D, inside a rectangle and adjusts its orthographic
 * zoom. OnInit places it at z -10, makes the body dynamic and subscribes to match-state events.
 * Those events freeze the body and play an animation on game over, and make it dynamic again on
 * rebirth or a new level. While playing, it clamps the position every frame and, whenever the body
 * moves, schedules a delayed EventPosition broadcast of the camera position.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : SpecialComponentBase {
	#region variable
	public delegate void GameObjectActiveRange(Vector3 thisPosition);

    static CameraFollow mInstance;
    Animator animationController;
    Rigidbody2D cameraBody;
    Camera thisCamera;

    public Vector2 minPosition;
    public Vector2 maxPosition;
    public float speedFollow;
    public float maxSize;
    public float minSize;

    /// <summary>
    /// Listeners receive the camera position one second after a frame in which the body was moving.
    /// </summary>
    public static event GameObjectActiveRange EventPosition;
      #endregion

    #region Properties
    /// <summary>
    /// Found with FindObjectOfType on first use and cached; it stays null if the scene has no
    /// CameraFollow.
    /// </summary>
    public static CameraFollow Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType(typeof(CameraFollow)) as CameraFollow;
            return mInstance;
        }
    }

    #endregion

    #region Custom Method
	protected override void OnInit()
    {
        transform.position = new Vector3(0, 0, -10);
        animationController = GetComponent<Animator>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE >.EventDelegate += ChangeBodyType;
        cameraBody = GetComponent<Rigidbody2D>();
        cameraBody.bodyType = RigidbodyType2D.Dynamic;
        thisCamera = gameObject.GetComponent<Camera>();
       
    }
    void ChangeBodyType (GameMatchEventState.GAMEMATCH_STATE eventstate){
        switch(eventstate){
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
             animationController.Play("CameraVariable");
            cameraBody.bodyType = RigidbodyType2D.Static;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                cameraBody.bodyType = RigidbodyType2D.Dynamic;
                break;
             case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                cameraBody.bodyType = RigidbodyType2D.Dynamic;
                break;

        }
    }

    protected override void OnPlaying()
    {
        // Clamps after physics has moved the body and forces z back to -10; for example, x 12 with
        // maxPosition.x 10 becomes 10.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minPosition.x, maxPosition.x),
                                      Mathf.Clamp(transform.position.y, minPosition.y, maxPosition.y), -10);

        // A new coroutine starts on every moving frame, so continuous movement yields one delayed
        // event per frame.
        if (Mathf.Abs(cameraBody.velocity.x) != 0 || Mathf.Abs(cameraBody.velocity.y) != 0)
        {
            StartCoroutine(MakeEventPosition());
        }
    }
    public void BonusSizeView()
    {
        // Zooms out only while x or y lies strictly inside its range, adding one frame's deltaTime
        // per call until maxSize is reached.
        if ((transform.position.x > minPosition.x && transform.position.x < maxPosition.x) || (transform.position.y > minPosition.y && transform.position.y < maxPosition.y))
        {
            if (thisCamera.orthographicSize < maxSize)
            {
                thisCamera.orthographicSize = thisCamera.orthographicSize + Time.deltaTime;
            }
        }
    }
    public void MinusSizeView()
    {
        if (thisCamera.orthographicSize > minSize)
        {
            thisCamera.orthographicSize = thisCamera.orthographicSize - Time.deltaTime;
        }
    }

    void OnDestroy(){
       GenericDelegate<GameMatchEventState.GAMEMATCH_STATE >.EventDelegate -= ChangeBodyType;
    }
    #endregion
     #region Custom Method
    IEnumerator MakeEventPosition()
    {
        yield return new WaitForSeconds(1);
        if (EventPosition != null)
            EventPosition.Invoke(transform.position);
    }
    #endregion
   
}
