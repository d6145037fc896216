// The start: loads the game's scene and plays it in the terminal until Ctrl+C.
using UnityEngine;

Scene.Build();
Engine.Run();
