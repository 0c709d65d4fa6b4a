// Replacement for UniPasteBoard (a native clipboard plug-in): keeps the copied text.
public static class UniPasteBoard
{
    static string board = string.Empty;
    public static void SetClipBoardString(string text) { board = text; }
    public static string GetClipBoardString() { return board; }
}
