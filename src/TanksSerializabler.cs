// The game's own namespace that GameManager names in a using; nothing in it is called.
namespace TanksSerializabler { }
