// The scenes that the scripts load, built as object trees and wired as the Unity scenes wire them:
// buttons' onClick to their handlers, references in the components' public fields.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["splash"] = Splash;
        Engine.scenes["mainmenu"] = MainMenu;
    }

    static GameObject Add(GameObject parent, string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent == null ? null : parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text AddText(GameObject parent, string name, string text, bool active = true)
    {
        Text component = Add(parent, name, active).AddComponent<Text>();
        component.text = text;
        return component;
    }

    static GameObject AddButton(GameObject parent, string name, Action<Button> onClick, bool active = true)
    {
        Button button = Add(parent, name, active).AddComponent<Button>();
        button.onClick.AddListener(() => onClick(button));
        return button.gameObject;
    }

    static void Splash()
    {
        Add(null, "Splash").AddComponent<Splashes>();
    }

    static void MainMenu()
    {
        GameObject canvas = Add(null, "Canvas");
        mainmenucontroller menu = Add(null, "MenuController").AddComponent<mainmenucontroller>();
        Action<Button> click = menu.MainMenuButtonClick;
        menu.menuPanel = Add(canvas, "menu");
        AddButton(menu.menuPanel, "mplay", click);
        menu.mainMenuPanel = Add(canvas, "mainmenu", false);
        foreach (string name in new[] { "play", "store", "settings", "freecash", "exit", "rateus", "more", "Button" })
        {
            AddButton(menu.mainMenuPanel, name, click);
        }
        AddButton(menu.mainMenuPanel, "privacy", b => menu.pricacypolicty());
        menu.cashText = AddText(canvas, "cash", "");

        menu.settingsPanel = Add(canvas, "settings", false);
        GameObject dialogue = Add(menu.settingsPanel, "Dialogue");
        AddText(dialogue, "Text", "Music");
        AddText(dialogue, "Text (1)", "Sound");
        menu.soundOn = AddButton(dialogue, "soundon", click);
        menu.soundOff = AddButton(dialogue, "soundoff", click);
        menu.musicOn = AddButton(dialogue, "musicon", click);
        menu.musicOff = AddButton(dialogue, "musicoff", click);
        AddButton(dialogue, "settingsclose", click);

        menu.exitPanel = Add(canvas, "exitpanel", false);
        AddText(menu.exitPanel, "Text", "Exit the game?");
        AddButton(menu.exitPanel, "exityes", click);
        AddButton(menu.exitPanel, "exitno", click);

        menu.levelSeletionPanel = Add(canvas, "levels", false);
        menu.levelsGameObject = Add(menu.levelSeletionPanel, "Levels");
        for (int i = 1; i <= 15; i++)
        {
            GameObject level = AddButton(menu.levelsGameObject, i.ToString(), menu.levelsButtonClick);
            level.GetComponent<Button>().enabled = false;
            AddText(level, "Text", "", false);
            AddText(level, "Lock", "locked");
        }
        AddButton(menu.levelSeletionPanel, "levelback", click);

        menu.storePanel = Add(canvas, "store", false);
        menu.storeGameObjects = Add(null, "StoreObjects", false);
        menu.gunPrices = new[] { 0, 500, 1000, 2000 };
        menu.guns = new GameObject[4];
        menu.gunsproperties = new GameObject[4];
        for (int i = 1; i <= 4; i++)
        {
            AddButton(menu.storePanel, i.ToString(), menu.storeGunsButtonClick);
            menu.guns[i - 1] = Add(menu.storeGameObjects, "Gun" + i, false);
            menu.gunsproperties[i - 1] = AddText(menu.storePanel, "properties" + i, "Gun " + i + ": damage " + 20 * i + ", range " + 50 * i, false).gameObject;
        }
        menu.lockGameObject = AddText(menu.storePanel, "lock", "locked", false).gameObject;
        menu.priceText = AddText(menu.storePanel, "price", "");
        menu.buyButtonGameObject = AddButton(menu.storePanel, "buy", b => menu.buyButtonClick());
        menu.equippButtonGameObject = AddButton(menu.storePanel, "gunequip", click);
        menu.notEnoughCashText = AddText(menu.storePanel, "message", "", false).gameObject;
        AddButton(menu.storePanel, "storeback", click);
        AddButton(menu.storePanel, "storenext", b => menu.storenext());

        menu.loadingScreen = Add(canvas, "Loading", false);
        AddText(menu.loadingScreen, "Text", "Loading...");
        menu.loadingScreen2 = Add(canvas, "Loading2", false);
        AddText(menu.loadingScreen2, "Text", "Loading...");
        menu.buttonClickGameObject = Add(null, "ButtonClick");
        menu.buttonClickGameObject.AddComponent<AudioSource>();
        GameObject music = Add(null, "Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SManager>();
    }
}
