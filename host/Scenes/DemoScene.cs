// The Demo scene (started with --demo): the developer tools.
namespace Host.Scenes
{
    public static class DemoScene
    {
        public static void Build()
        {
        }
    }
}
