/*
 * Asset holding one cursor texture and the hotspot point passed to Cursor.SetCursor.
 */
using UnityEngine;

[CreateAssetMenu]
public class CursorType : ScriptableObject
{
    public Texture2D TextureCursor;
    public Vector2 Cursorhotspot;
}
