// Namespaces that velletec files import but take nothing from (MainGuard, CMainViruslist,
// AuthorizationDialog).
namespace GuardxCsLib.Visualisation
{
}

namespace GuardxCsLib.Notifications
{
}

namespace newscandll
{
}
