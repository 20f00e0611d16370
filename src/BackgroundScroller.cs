/*
 * Scrolls a sprite sideways every frame and, once it has fully passed the far edge of its parent
 * panel, jumps it back two sprite widths so that two copies can loop.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour {

    public float scrollSpeed;

    private UIPanel parentPanel;
    private Transform bgTransform;
    private int backgroundWidth;

    // Use this for initialization
    void Start()
    {
        bgTransform = transform;
        parentPanel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        backgroundWidth = this.GetComponent<UISprite>().width;
    }
    void LateUpdate()
    {
        int scrollDirection = scrollSpeed > 0 ? 1 : -1;

        bgTransform.Translate(scrollSpeed * Time.deltaTime, 0, 0);

        float off = scrollDirection * parentPanel.width / 2;
        float distance = bgTransform.localPosition.x - scrollDirection * backgroundWidth / 2;

        // For a positive speed, this triggers when the left edge is past the panel's right edge.
        // With a panel 800 wide and a sprite 1000 wide, that happens once x > 900, and the sprite
        // then moves 2000 to the left.
        if (distance * -scrollDirection < off * -scrollDirection)
        {
            bgTransform.localPosition += backgroundWidth * 2 * Vector3.right * -scrollDirection;

        }
    }

}
