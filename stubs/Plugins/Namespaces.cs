// Stand-in for plugin namespaces the game only imports: each just has to exist.
namespace Leguar.TotalJSON { }
namespace Thinksquirrel.Matinee { }
namespace LorvitixValueTypes { }
namespace uAdPopup { }
namespace AdMobMediation.Scripts.Singleton { }
namespace GameCenterProCore { }
