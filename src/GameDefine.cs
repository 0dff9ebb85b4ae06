// HUDManager imports this namespace; nothing in the code is declared in it.
namespace GameDefine
{
}
