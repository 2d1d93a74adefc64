// Stand-ins for namespaces the scripts only name in usings: a sign-in service (GooglePlayGames) and
// parts of the engine (UnityEngine.SocialPlatforms, UnityEngine.SceneManagement). Empty on purpose.
namespace GooglePlayGames { }
namespace GooglePlayGames.BasicApi { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SceneManagement { }
