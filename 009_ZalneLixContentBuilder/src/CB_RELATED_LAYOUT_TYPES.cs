namespace ZalneLix.ContentBuilder
{
    /// <summary>
    /// How an article's related content shows (tab module setting CB_RELATED_SHOW_TYPE): in grids,
    /// or through the chosen related content template.
    /// </summary>
    public enum CB_RELATED_LAYOUT_TYPES
    {
        GridView,
        Template
    }
}
