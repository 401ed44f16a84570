namespace M4G.Shared
{
    public class WebDataLoaderArgs
    {
        public int Downloaded { get; set; }
        public int Total { get; set; }
    }
}
