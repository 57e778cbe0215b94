// Stand-in for the phone's shell (Microsoft.Phone.Shell). The game only imports the namespace,
// and a namespace exists in an assembly only through a type in it.
namespace Microsoft.Phone.Shell
{
    public static class PhoneApplicationService
    {
    }
}
