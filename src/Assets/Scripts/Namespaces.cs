// The game's own namespaces that are only imported.
namespace Assets.Scripts.Common { }
namespace Assets.Scripts.Sound { }
