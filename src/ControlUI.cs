/*
 * Maps on-screen driving buttons to static input fields read by the vehicle and by OkKontrol, and
 * handles pause and scene changes. Start picks the brake-light object for the saved car and shows
 * one of three control layouts. Button handlers then only flip flags, and Update pushes the brake
 * flag into VehicleStandardInput each frame. The pause helpers reset global time scale and audio
 * before any scene load.
 */
using UnityEngine;
using EVP;

public class ControlUI : MonoBehaviour {
    public GameObject[] stops;
	public GameObject vites_d,vites_r;
    public GameObject control, pauseObje;
    public GameObject[] controlOpt;

    private bool vitesDurumu;
    /// <summary>
    /// Static, so the value is shared by every ControlUI and outlives scene loads until Start
    /// clears it.
    /// </summary>
    private static bool frenDurumu;
    private VehicleStandardInput v_input;
    private GameObject stop;
    private int car_index;


    private void OnEnable() {
		if (v_input == null) {
			v_input = GetComponent<VehicleStandardInput> ();
		}
    }

// Use this for initialization
    void Start () {
        vitesDurumu = false;
		frenDurumu = false;
        // The saved car number indexes stops directly, so it must be below stops.Length.
        car_index = PlayerPrefs.GetInt("car", 0);
        stop = stops[car_index];
        vites_d.SetActive(true);
		vites_r.SetActive (false);
        AudioListener.volume = PlayerPrefs.GetFloat("sound", 0.5f);
        MainMenu.GarageMode =false;
        // "control" 2 and 1 pick those layouts, and every other value, including a missing key,
        // falls back to layout 0. Each branch leaves exactly one layout active.
        if (PlayerPrefs.GetInt("control", 0) == 2)
        {
            controlOpt[2].SetActive(true);
            controlOpt[1].SetActive(false);
            controlOpt[0].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("control", 0) == 1)
        {
            controlOpt[1].SetActive(true);
            controlOpt[2].SetActive(false);
            controlOpt[0].SetActive(false);
        }
        else
        {
            controlOpt[0].SetActive(true);
            controlOpt[1].SetActive(false);
            controlOpt[2].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
        // The brake is rewritten every frame from frenDurumu, so Fren and Fren_Cek only need to
        // toggle the flag.
        if (frenDurumu)
            VehicleStandardInput.brake = 1;
        else
            VehicleStandardInput.brake = 0;
    }

	public void Gaz()
	{
        // With vitesDurumu false the pedal drives gaz, and with it true the pedal drives fren
        // instead.
        if (!vitesDurumu)
            VehicleStandardInput.gaz = 1;
        else if (vitesDurumu)
            VehicleStandardInput.fren = 1;
	}

	/// <summary>
	/// Clears both inputs, so a gear change while the pedal is held cannot leave either one stuck
	/// at 1.
	/// </summary>
	public void Gaz_Cek()
	{
		VehicleStandardInput.gaz = 0;
        VehicleStandardInput.fren = 0;
    }
	
	public void Fren()
	{
        frenDurumu = true;
        if(stop)
            stop.SetActive(true);
	}

	public void Fren_Cek()
	{
		frenDurumu = false;
        if (stop)
            stop.SetActive(false);          
	}

	public void Vites_D()
	{
        // Pressing the D button sets vitesDurumu true and swaps the visible button to R, and
        // Vites_R undoes both.
        vitesDurumu = true;
		vites_d.SetActive(false);
		vites_r.SetActive(true);
	}

	public void Vites_R()
	{
        vitesDurumu = false;
		vites_d.SetActive(true);
		vites_r.SetActive(false);
	}
	public void Sol()
	{
        OkKontrol.sol_deger = true;
    }

	public void Sol_Cek()
	{
         // Releasing clears sol_deger and raises sol_deger2, which this class never lowers again.
         // Sag_Cek does the same for the right side.
         OkKontrol.sol_deger = false;
        OkKontrol.sol_deger2 = true;	
    }
	
	public void Sag()
	{

        OkKontrol.sag_deger = true;
	
    }

	public void Sag_Cek()
	{
        OkKontrol.sag_deger = false;
        OkKontrol.sag_deger2 = true;

    }

    public void Mainmenu()
    {
        // Scenes are loaded by build index: 0 for the main menu and 1 for the level menu.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void LevelMenu() 
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void Restart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void Garage()
    {
        // The static flag is set before loading, so the loaded menu scene can still read it.
        MainMenu.GarageMode = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    // pause functions
    public void MainMenuPause()
    {
        // Time.timeScale and AudioListener.pause are global, so they are restored first, or the
        // next scene would start frozen and muted.
        PauseFunction();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void LevelMenuPause()
    {
        PauseFunction();
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void RestartPause()
    {
        PauseFunction();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void GaragePause()
    {
        PauseFunction();
        MainMenu.GarageMode = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void Continue()
    {
        if(pauseObje!=null)
        {
            pauseObje.SetActive(false);
            control.SetActive(true);
            AudioListener.pause = false;
            Time.timeScale = 1f;
        }
    }

    public void Pause()
    {        
        if (pauseObje != null)
        {
            pauseObje.SetActive(true);
            control.SetActive(false);
            AudioListener.pause = true;
            // Slows time to a tiny nonzero scale instead of a full stop, and Continue sets it back
            // to 1.
            Time.timeScale = 0.000001f;
        }
    }

    void PauseFunction()
    {
        Time.timeScale = 1f;
        AudioListener.pause = false;
    }

    public void NextLevel()
    {
        // Indices below 40 advance and reload the current scene, where Instantiate spawns the next
        // level in Awake. At 40 the player returns to scene 0.
        if (LevelSelect.LevelIndex < 40)
        {
            LevelSelect.LevelIndex++;
            Restart();
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
    }
}
