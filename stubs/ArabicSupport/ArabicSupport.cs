// Stand-in for the Arabic text support plug-in: SkillsManager only names the namespace.
namespace ArabicSupport { }
