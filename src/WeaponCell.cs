/*
 * Drives one cell of the selection grid, where WeaponIndex 5 marks a goldfish (キンギョ) cell and any
 * other value a weapon cell. A cell has three states set by WeaponSelect: disabled (button off,
 * icon hidden), locked (button on, dark sprite, open text shown) and active (yellow). Touching an
 * active cell makes WeaponSelect clear its whole group, highlights this cell and stores the choice
 * in PlayerData. Touching a locked cell leaves a reward callback on MainLogic and opens the unlock
 * popup. On success, unlock records the entry in PlayerData, has WeaponSelect re-check every cell
 * and then touches this cell again.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponCell : MonoBehaviour {
    public int WeaponIndex = 1;
    public int WeaponLevel = 1;

    //セルの中に入る武器のアイコン画像
    public GameObject _weaponIcon;
    //セル本体の画像
    public Image _Cell;
    public Sprite _RedCell;
    public Sprite _YellowCell;
    public Sprite _OrangeCell;
    public Sprite _darkcell;
    public GameObject _openText;
    /// <summary>
    /// Set by lockble and cleared by active; reset and onTouch check it.
    /// </summary>
    bool islock = false;
	// Use this for initialization
	void Awake () {
        _openText.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onTouch()
    {
        if (islock)
        {
            unlockRequest();
            return;
        }
        // Locked cells are handled first because lockble leaves the button interactable; only
        // disabled cells stop here.
        if (!_Cell.gameObject.GetComponent<Button>().interactable) return;
        //武器側だったら
        if (WeaponIndex != 5)
        {
            // The group is reset before this cell is highlighted, so only one cell per group stays
            // red or orange.
            WeaponSelect.get().resetWeaponCell();
            selected();

            //セルに入っている武器をセット
            PlayerData.get().setWeapon(WeaponIndex);
            PlayerData.get().setWeaponLevel(WeaponLevel);
        }
        //キンギョ側だったら
        else
        {
            WeaponSelect.get().resetKingyoCell();
            PlayerData.get().setKingyoLevel(WeaponLevel);
            selected();
        }

        Audio.get().Play("se_accept1");
    }

    /// <summary>
    /// Locked cells go back to the dark sprite, not yellow, so a reset does not make them look
    /// available.
    /// </summary>
    public void reset()
    {
        if (islock)
        {
            _Cell.sprite = _darkcell;
        }
        else
        {
            _Cell.sprite = _YellowCell;
        }
    }

    public void selected()
    {
        //武器だったら
        if(WeaponIndex != 5)
        {
            _Cell.sprite = _RedCell;
        }
        //キンギョだったら
        else
        {
            _Cell.sprite = _OrangeCell;
        }
    }

    public void active()
    {
        _Cell.gameObject.GetComponent<Button>().interactable = true;
        _weaponIcon.SetActive(true);
        islock = false;
        _openText.SetActive(false);
        _Cell.sprite = _YellowCell;
    }

    public void disable()
    {
        _Cell.gameObject.GetComponent<Button>().interactable = false;
        _weaponIcon.SetActive(false);
    }

    public void lockble()
    {
        _Cell.gameObject.GetComponent<Button>().interactable = true;
        _Cell.sprite = _darkcell;
        _openText.SetActive(true);
        islock = true;
    }

    public void unlockRequest()
    {
        // The unlock runs only through the success callback; the failure callback does nothing, so
        // the cell stays locked.
        MainLogic.get()._MovieRewardCallBack = () => { unlock(); };
        MainLogic.get()._MovieRewardCallBack_Failed = () => { return; };

        WeaponSelect.get().showUnlockPopup();
    }
    
    public void unlock()
    {
        // WeaponIndex 2 and WeaponLevel 3 give (2 - 1) * 5 + 3 = 8. That slot is set to its own
        // index in the array saved through setUsefulWeapon.
        int index = (WeaponIndex - 1) * 5 + WeaponLevel;
        int[] tempArr = new int[30];

        // A fresh array of 30 slots is used only when the saved array is empty.
        if(PlayerData.get().usefulWeapon.Length != 0)
        {
            tempArr = PlayerData.get().usefulWeapon;
        }

        // Nothing is saved when unLockWeapon is null, but the cells are still re-checked and
        // touched below.
        if(PlayerData.get().unLockWeapon != null)
        {
            tempArr[index] = index;
            UnLockObjectData temp = new UnLockObjectData();
            temp.index = tempArr;
            PlayerData.get().setUsefulWeapon(temp);
        }

        //武器チェック
        WeaponSelect.get().checkUnlock();
        //武器、キンギョどちらかのセルをリセット
        if (WeaponIndex != 5)
        {
            WeaponSelect.get().resetWeaponCell();
        }
        else
        {
            WeaponSelect.get().resetKingyoCell();
        }
        // If checkUnlock has made this cell active, islock is cleared and this touch selects it; a
        // cell that stays locked opens the popup again.
        onTouch();
    }

}
