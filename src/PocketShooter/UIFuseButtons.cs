/*
 * Keeps the clear and fuse buttons in step with the shared fuse list. With at most one perk, which
 * is only the target, the mask shows, both buttons are disabled and clear is hidden. Init stores
 * the caller's list, so Refresh reflects later changes to it; Refresh needs Init first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
public class UIFuseButtons : MonoBehaviour
{
    public Button ClearButton;
    public Button FuseButton;
    public Image FuseButtonMask;
    List<SMPerk> _perksInFuse;


    void OnValidate()
    {
        PSAssert.IsNotNull(ClearButton);
        PSAssert.IsNotNull(FuseButton);
        PSAssert.IsNotNull(FuseButtonMask);
    }

    void Awake()
    {
        FuseButtonMask.gameObject.SetActive(true);
        SetInactiveMasks(true);
    }

    public void SetInactiveMasks(bool state)
    {
        FuseButtonMask.enabled = state;

        ClearButton.interactable = !state;
        ClearButton.gameObject.SetActive(!state);

        FuseButton.interactable = !state;
    }

    public void Init(List<SMPerk> perksInFuse)
    {
        PSAssert.Validate(perksInFuse != null, "invalid perk item list param");
        _perksInFuse = perksInFuse;
        Refresh();
    }

    public void Refresh()
    {
        SetInactiveMasks(_perksInFuse.Count <= 1);
    }
}
}
