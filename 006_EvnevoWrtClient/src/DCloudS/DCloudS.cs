// AddUserForm names this namespace in a using; nothing of it is used.
namespace Evnevo.Wrt.Client.DCloudS
{
}
