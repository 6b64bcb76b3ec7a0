/*
 * Switches the system cursor between the texture and hotspot pairs held in three CursorType
 * assets, and shows or hides and locks the pointer; GameManager calls the visible and invisible
 * pair when pausing, resuming and ending a run.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    [SerializeField] private CursorType WhiteCursor;
    [SerializeField] private CursorType GreenCursor;
    [SerializeField] private CursorType RedCursor;

    public void SetCursorWhite()
    {
        Cursor.SetCursor(WhiteCursor.TextureCursor, WhiteCursor.Cursorhotspot, CursorMode.Auto);
    }
    public void SetCursorGreen()
    {
        Cursor.SetCursor(GreenCursor.TextureCursor, GreenCursor.Cursorhotspot, CursorMode.Auto);
    }
    public void SetCursorRed()
    {
        Cursor.SetCursor(RedCursor.TextureCursor, RedCursor.Cursorhotspot, CursorMode.Auto);
    }
    /// <summary>
    /// Locked keeps the pointer in the window's centre during play; SetCursorVisible undoes both
    /// settings.
    /// </summary>
    public void SetCursorInvisible()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    public void SetCursorVisible()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
