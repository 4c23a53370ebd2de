namespace smasheo
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int banner_container = 2131230720;
            public const int webView = 2131230721;
        }

        public partial class Layout
        {
            public const int MainActivity = 2131296256;
        }
    }
}
