// The start: the host's part for the game's first screens, run on the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

// The pre-splash screen.
GameObject preSplash = new GameObject("PreSplash");
preSplash.AddComponent<PreSplashManager>();
preSplash.AddComponent<SoundController>();
Host.Run(5f);
Console.WriteLine("Pre-splash asks for: " + Host.SceneAsked);
UnityEngine.Object.Destroy(preSplash);
Host.Run(Time.deltaTime);

// The selection screen, with level 1 unlocked.
MyUtils.SetBool(Constants.LEVEL_1_UNLOCK, true);
// The level 1 flag is set before the screen is built, so it is already in place when the screen's
// scripts first run.
GameObject screen = new GameObject("SelectionScreen");
screen.AddComponent<SoundController>();
screen.AddComponent<AdsController>();
GameObject particles = new GameObject("FinishParticles");
particles.AddComponent<ParticleSystem>();
screen.AddComponent<ParticlesManager>().finishParticles = new[] { particles };
GameObject fade = new GameObject("Fade");
fade.AddComponent<Image>();
fade.AddComponent<Fade>();
SelectionScript selection = screen.AddComponent<SelectionScript>();
selection.loading_screen = new GameObject("LoadingScreen");
selection.loading_screen.SetActive(false);
// levels holds the four lock images, not the buttons: each lock is a child of its own button, and
// every button starts non-interactable.
selection.levels = new GameObject[4];
for (int i = 0; i < 4; i++)
{
    GameObject button = new GameObject("Level" + (i + 1));
    button.AddComponent<Button>().interactable = false;
    selection.levels[i] = new GameObject("Lock" + (i + 1));
    selection.levels[i].AddComponent<Image>();
    selection.levels[i].transform.parent = button.transform;
}
Host.Run(Time.deltaTime);
// The click comes only after one step has run, so every Start on the screen has already run before
// it.
selection.LevelClicked(1);
Host.Run(5f);
Console.WriteLine("CHAR_NO: " + Constants.CHAR_NO);
Console.WriteLine("Ads shown: " + AdNetwork.shown.Count);
Console.WriteLine("Scene asked for: " + Host.SceneAsked);
