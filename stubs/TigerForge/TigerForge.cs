// Stand-in for the TigerForge plugin: the scripts only name its namespace.
namespace TigerForge
{
    static class Nothing { }
}
