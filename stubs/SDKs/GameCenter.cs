// Stand-in for the Game Center plugin's models namespace (GameCenter.Models): imported, no types used.
namespace GameCenter.Models { internal class Placeholder { } }
