/*
 * Opens a web page when a click lands on a TextMeshPro link in the label, using either the link's
 * visible text or its link ID as the URL.
 */
using UnityEngine;

public class UiLabelLink : MonoBehaviour
{
    public OnPointerClickHandler OnPointerClickHandler;
    public UiLabel               UiLabel;
    public bool                  UseTextAsLink;

    void Awake( )
    {
        OnPointerClickHandler.OnPointerClicked += OnLinkClick;
    }

    public void OnLinkClick( )
    {
        var linkIndex = TMPro.TMP_TextUtilities.FindIntersectingLink(UiLabel.Label, Input.mousePosition, null);

        // A result of -1 means the pointer is over no link, so the click does nothing.
        if ( linkIndex != -1 )
        {
            var linkInfo = UiLabel.Label.textInfo.linkInfo[linkIndex];

            Application.OpenURL(UseTextAsLink ? linkInfo.GetLinkText( ) : linkInfo.GetLinkID( ));
        }
    }
}
