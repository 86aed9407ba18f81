/*
 * Controls the screen for choosing a weapon and a goldfish level. Start registers the instance for
 * the static get, slides the window down and sets each cell's state from PlayerData. WeaponCell
 * calls back into the reset methods, checkUnlock and showUnlockPopup. Accept fades out and starts
 * play through MainLogic, and Back closes the window and shows an ad; both destroy the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelect : MonoBehaviour {
    public Button _acceptButton;
    public WeaponCell[] _weaponCells;
    public WeaponCell[] _kingyoCells;
    public Image Kingyo_description_1;
    public Image Kingyo_description_2;
    public Image Kingyo_rank;
    public Sprite Kingyo_rank_1;
    public Sprite Kingyo_rank_2;
    public Sprite Kingyo_text_time;
    public Sprite Kingyo_text_weapon;
    public GameObject _UnlockPopup;
    /// <summary>
    /// Assigned in Start, so get returns null before the first Start and keeps the last instance
    /// after it is destroyed.
    /// </summary>
    public static WeaponSelect _WeaponSelect = null;

    // Use this for initialization
    void Start()
    {
        _WeaponSelect = this;
        _acceptButton.onClick.AddListener(onAccept);
        WindowControl.dropDown(gameObject);
        checkUnlock();
    }

    public static WeaponSelect get()
    {
        return _WeaponSelect;
    }

    public void checkUnlock()
    {
        int unlockWeapon = 0;
        for(int i=0; i<_weaponCells.Length; i++)
        {
            // Cells are numbered from 1 in array order. Numbers 1 and 6 are skipped, so those
            // cells keep the state they start with.
            unlockWeapon = i + 1;

            if (unlockWeapon == 1 || unlockWeapon == 6)
            {
                continue;
            }

            // Not owned means disabled, owned but not usable means locked, and otherwise the cell
            // is active.
            if (!PlayerData.get().isOwnWeapon(unlockWeapon))
            {
                _weaponCells[i].disable();
            }
            else if(!PlayerData.get().isUsefulWeapon(unlockWeapon))
            {
                _weaponCells[i].lockble();
            }
            else
            {
                _weaponCells[i].active();
            }
        }

        foreach(WeaponCell cell in _kingyoCells)
        {
            // Numbering continues from the weapon cells: with 20 weapon cells the first goldfish
            // cell gets 21, which is skipped.
            unlockWeapon++;
            if(unlockWeapon == 21) continue;

            if (!PlayerData.get().isOwnWeapon(unlockWeapon))
            {
                cell.disable();
            }
            else if (!PlayerData.get().isUsefulWeapon(unlockWeapon))
            {
                cell.lockble();
            }
            else
            {
                cell.active();
            }
        }

        // selectedKingyoLevel is 1-based and must lie between 1 and the number of goldfish cells.
        _kingyoCells[PlayerData.get().selectedKingyoLevel - 1].selected();

        // Weapon 2 at level 3 gives (2 - 1) * 5 + 3 - 1 = 7, a zero-based index with five levels
        // per weapon.
        int selectedCell = (PlayerData.get().selectedWeapon - 1) * 5 + PlayerData.get().selectedWeaponLevel - 1;
        _weaponCells[selectedCell].selected();
    }

    void onAccept()
    {
        Audio.get().Play("se_accept2");
        // Play starts inside the fade callback, not immediately.
        System.Action LoadAction = () => { MainLogic.get().onPlay(); };
        MainUI.get().FadeInOut(LoadAction);

        Destroy(gameObject);
    }

    public void onBack()
    {
        // Unity's Destroy takes effect at the end of the frame, so the calls below still run.
        Destroy(gameObject);
        Audio.get().Play("se_cancel");
        MainUI.get().FadeIn();
        MainLogic.get().showAd();
    }

    // Update is called once per frame
    void Update()
    { 
    }

    public void resetWeaponCell()
    {
            foreach (WeaponCell cell in _weaponCells)
            {
                if (cell == null) continue;
                cell.reset();
            }
    }

    public void resetKingyoCell()
    {
        foreach(WeaponCell cell in _kingyoCells)
        {
            if (cell == null) continue;
            cell.reset();
        }
    }

    public void updateKingyoView()
    {
        // Odd levels show the weapon text and even levels the time text. Levels 1–2 use rank 1 and
        // levels 3–5 rank 2, and only level 5 shows the second description. Any other value leaves
        // the view unchanged.
        switch(PlayerData.get().selectedKingyoLevel)
        {
            case 1:
                Kingyo_description_2.gameObject.SetActive(false);
                Kingyo_rank.sprite = Kingyo_rank_1;
                Kingyo_description_1.sprite = Kingyo_text_weapon;
                break;
            case 2:
                Kingyo_description_2.gameObject.SetActive(false);
                Kingyo_rank.sprite = Kingyo_rank_1;
                Kingyo_description_1.sprite = Kingyo_text_time;
                break;
            case 3:
                Kingyo_description_2.gameObject.SetActive(false);
                Kingyo_rank.sprite = Kingyo_rank_2;
                Kingyo_description_1.sprite = Kingyo_text_weapon;
                break;
            case 4:
                Kingyo_description_2.gameObject.SetActive(false);
                Kingyo_rank.sprite = Kingyo_rank_2;
                Kingyo_description_1.sprite = Kingyo_text_time;
                break;
            case 5:
                Kingyo_description_2.gameObject.SetActive(true);
                Kingyo_rank.sprite = Kingyo_rank_2;
                Kingyo_description_1.sprite = Kingyo_text_weapon;
                break;
        }
    }

    public void showUnlockPopup()
    {
        Audio.get().Play("se_accept1");
        // The popup is parented to MainUI's front layer and centred at its local origin.
        GameObject temp = Instantiate(_UnlockPopup, MainUI.get()._Front.transform);
        temp.transform.localPosition = new Vector3(0, 0, 0);
    }
}
