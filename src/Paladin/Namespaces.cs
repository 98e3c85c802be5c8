// Paladin framework namespaces that some of the game's files import; the types those files use stand in
// the global namespace and in Paladin.Util / Paladin.GUI.
namespace Paladin.Purchase { }
namespace Paladin.Platform { }
namespace Paladin.Main { }
namespace Paladin.LanguageLib { }
