namespace ZenleTia.Mobile
{
    /// <summary>
    /// A model with its index in a list.
    /// </summary>
    public class CV<TIndex, TModel>
    {
        public CV(TIndex index, TModel model)
        {
            Index = index;
            Model = model;
        }

        public TIndex Index { get; }
        public TModel Model { get; }
    }
}
