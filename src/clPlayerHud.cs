/*
 * Drives the player's in-game HUD: a draining gauge for the temporary weapon, a weapon-select
 * panel that springs in and out, and a short-lived row of active power-up icons. Start hides both
 * panels, subscribes to the select and cancel notifications, paints the button sprites from shop
 * stock or the tutorial's weapon set, and disables all buttons. ShowWeaponSelect springs the panel
 * in and clears hasReleasedTouch. Update then waits for the opening press to end and the pivot to
 * arrive before enabling buttons. A select or cancel notification disables the buttons again and
 * hides the panel, and Finish removes the observers Start added.
 */
using UnityEngine;

public class clPlayerHud:MonoBehaviour{

		/// <summary>
		/// Index into weaponSelectButtons and weaponSelectSprites used for the air strike; every
		/// other index is treated as a temporary weapon ID when checking shop stock and loading
		/// weapons.
		/// </summary>
		public const int cAIR_STRIKE_BUTTON_ID = 9;
			public clMenuPositionComponent temporaryWeaponHudPivot;
				public clMenuGauge temporaryWeaponGauge;

					public clMenuPositionComponent weaponSelectHudPivot;

							private clJumper jumper;
							/// <summary>
							/// Set by ShowTemporaryWeapon and cleared by HideTemporaryWeapon; while
							/// true, Update redraws the gauge every frame.
							/// </summary>
							private bool temporaryWeaponActive;
							private bool weaponSelectActive;
	public clMenuTouchComponent cancelWeaponButton;
		public clMenuTouchComponent[] weaponSelectButtons;
			public SpriteRenderer[] weaponSelectSprites;
				public Sprite weaponSelectEnableSprite;
					public Sprite weaponSelectDisabledSprite;

						public TextMesh txtAirstrikeCount;

	public SpriteRenderer[] powerupSprites;

		private bool processPowerups;
			/// <summary>
			/// Number of icon slots SetupPowerups has filled, which is also the index of the next
			/// free slot.
			/// </summary>
			private int lastpowerupSlotID;
				/// <summary>
				/// Seconds since the icons appeared; once it passes 2.5, Update hides them.
				/// </summary>
				private float powerupsElapsedTime;

					/// <summary>
					/// False from ShowWeaponSelect until Update sees the button or all touches
					/// released; both notification handlers return early while it is false.
					/// </summary>
					private bool hasReleasedTouch;

						

						
						void Start(){

								jumper = clGameRefs.pEngine.pScript.jumper;

										temporaryWeaponActive = false;
												temporaryWeaponHudPivot.SnapToHiddenPosition();

														weaponSelectActive = false;
																weaponSelectHudPivot.SnapToHiddenPosition();

																				// The notification names match the handler methods
																				// in the messages region.
																				clNotificationCenter.AddObserver(this, "NTF_HUD_WEAPON_SELECT");
																		clNotificationCenter.AddObserver(this, "NTF_HUD_CANCEL");

										if(!clEngine.tutorialModeActive){
												SetupPlayerWeaponSprites();
										}
										else{
												TutorialSpriteSetup();
										}


												// Buttons start unresponsive, and only Update turns
												// them on, after a release and once the pivot is
												// near its target.
												DisableWeaponButtons();

														SetupPowerups();

						}

						public void Finish(){
								clNotificationCenter.RemoveObserver(this, "NTF_HUD_WEAPON_SELECT");
								clNotificationCenter.RemoveObserver(this, "NTF_HUD_CANCEL");
						}

						void Update(){

								if(temporaryWeaponActive){

										// The gauge shows the time left: with 3 of a 4-second
										// maximum elapsed, the ratio is 0.75 and the gauge is set
										// to 0.25.
										float lElapsedTimeRatio = jumper.temporaryWeaponLoadElaspedTime/jumper.temporaryWeaponMaxTime;
												temporaryWeaponGauge.SetValue(1f-lElapsedTimeRatio);

								}

										if(weaponSelectActive){
												if(!hasReleasedTouch){
														//this replicates the behavior of clMenuTouchComponent in Update
																//for Android, we need to check if the touch has ended so we can perform actions
																		//otherwise, the weapon will get fired right away.
																				if(SystemInfo.deviceType==DeviceType.Desktop){
																															//editor/win/mac provide a "button" method, we will check that for the Fire1
																																						if(!Input.GetButton("Fire1")){
																																															hasReleasedTouch = true;
																														}
														}
														else{
																// On touch devices, a release means no finger
																// remains on the screen.
																if(Input.touchCount==0){
																		hasReleasedTouch = true;
																}
														}
												}
										}

												// Input is enabled only after the release has been
												// seen and the pivot reports it is near enough; this
												// repeats each frame while both hold, choosing
												// shop-based or tutorial-based rules as Start does.
												if(weaponSelectHudPivot.IsNearEnough()){

														if(hasReleasedTouch){
																if(!clEngine.tutorialModeActive){
																		SetupPlayerWeaponInput();
																}
																else{
																		TutorialSetupWeaponInput();
																}
														}

												}

													if(processPowerups){
															powerupsElapsedTime+=Time.deltaTime;
																// Setting processPowerups to false stops the timer,
																// so the icons are hidden once per SetupPowerups
																// call.
																if(powerupsElapsedTime>2.5f){
																		HidePowerupSprites();
																			processPowerups = false;
																}
													}

						}

						public void ShowTemporaryWeapon(){

								temporaryWeaponActive = true;

										temporaryWeaponHudPivot.SpringToShowingPosition();

												// The gauge starts full each time the temporary
												// weapon is shown.
												temporaryWeaponGauge.SetValue(1f);

						}

						public void HideTemporaryWeapon(){

								temporaryWeaponActive = false;

										temporaryWeaponHudPivot.SpringToHiddenPosition();

						}

						public void ShowWeaponSelect(){

								// Reset before the panel appears, so the press that opened it has
								// to end before any button reacts.
								hasReleasedTouch = false;

								// The pitch is randomized between 1 and 1.2; HideWeaponSelect
								// plays the same sound the same way.
								clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WEAPONS_INTERFACE, false, 1f+Random.Range(0f, 0.2f));

												weaponSelectActive = true;

												// The air strike label and sprite are refreshed from
												// current stock on both show and hide.
												UpdateAirStrikeInformation(cAIR_STRIKE_BUTTON_ID);

														weaponSelectHudPivot.SpringToShowingPosition();

						}

						public void HideWeaponSelect(){

								clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WEAPONS_INTERFACE, false, 1f+Random.Range(0f, 0.2f));

								weaponSelectActive = false;

								UpdateAirStrikeInformation(cAIR_STRIKE_BUTTON_ID);

										weaponSelectHudPivot.SpringToHiddenPosition();

						}

		//this is a hint method, to hide the weapon select menu if a new weapon is acquired.
						//it has no effect if the weapon select is not being shown
						public void HintHideWeaponSelect(){
								if(weaponSelectActive){
										HideWeaponSelect();
								}
						}

						#region messages

						public void NTF_HUD_CANCEL(){

								// Ignored until the opening press has been released, and also when
								// the panel is not showing.
								if(!hasReleasedTouch){
										return;
								}

								if(!weaponSelectActive)return;

												// Crouch release delays differ by outcome: 0.3 here,
												// 0.5 after loading a weapon, 2.5 after an air
												// strike.
												jumper.StopCrouching(0.3f);

														DisableWeaponButtons();

																HideWeaponSelect();

						}

			public void NTF_HUD_WEAPON_SELECT(clNotification n){

					if(!hasReleasedTouch){
							return;
					}

					if(!weaponSelectActive)return;

							// The button sends its ID as a string in the notification hashtable.
							// For example, "5" loads weapon 5, "9" requests an air strike, and a
							// string that does not parse falls back to ID 3.
							string lStr = n.pData[clMenuTouchComponent.HASHTABLE_STR].ToString();

					int lId = 0;

						if(!int.TryParse(lStr, out lId)) lId = 3;

							Debug.Log("Hud weapon selection: "+lId);

					if(lId != cAIR_STRIKE_BUTTON_ID){
									if(!clEngine.tutorialModeActive){
											// Only outside the tutorial is the choice stored in
											// the static primaryWeaponID.
											clJumper.primaryWeaponID = lId;
									}

							jumper.LoadWeapon(lId);

									jumper.StopCrouching(0.5f);
					}
					else{
							//airstrike call
							jumper.RequestAirStrike();

									jumper.StopCrouching(2.5f);

								//a little more support time
						}

								// Buttons are disabled before hiding, so no second selection lands
								// while the panel slides out.
								DisableWeaponButtons();

										HideWeaponSelect();
			}
			#endregion

						private void SetupPlayerWeaponSprites(){

								// Indexes weaponSelectSprites with the button index, so that array
								// needs at least as many entries as weaponSelectButtons.
								for(int i=0; i<weaponSelectButtons.Length; i++){
										if(i==cAIR_STRIKE_BUTTON_ID){
														UpdateAirStrikeInformation(cAIR_STRIKE_BUTTON_ID);
										}
										else{
												int lStock = clGameRefs.pShop.mGetProductStock(clShop.cSHOP_INDEX_TEMPORARY_WEAPONS, i);
														// A weapon looks enabled when its shop stock is
														// exactly 1 or the ammo crate mod is on; any other
														// stock shows the disabled sprite.
														if(lStock==1 || clEngine.MOD_AmmoCrate){
																weaponSelectSprites[i].sprite = weaponSelectEnableSprite;
														}
														else{
																weaponSelectSprites[i].sprite = weaponSelectDisabledSprite;
														}
										}
								}
						}

						private void UpdateAirStrikeInformation(int buttonID){
								if(!clEngine.tutorialModeActive){
										// Air strike stock is mods product 2. A stock of 3 shows
										// "x3" with the enabled sprite, and 0 shows "x0" with the
										// disabled one.
										int lStock = clGameRefs.pShop.mGetProductStock(clShop.cSHOP_INDEX_MODS, 2);
												txtAirstrikeCount.text = "x"+lStock.ToString();
														if(lStock>0){
																weaponSelectSprites[buttonID].sprite = weaponSelectEnableSprite;
														}
														else{
																weaponSelectSprites[buttonID].sprite = weaponSelectDisabledSprite;
														}
								}
								else{
										//tutorial comes disabled anyway
												txtAirstrikeCount.text = string.Empty;
														// In the tutorial, the label is blank and the button
														// looks enabled only in the air-strike weapon set.
														if(clTutorial.instance.weaponsAvailableSet==clTutorial.cWEAPONS_SET_AIR_STRIKE){
																weaponSelectSprites[buttonID].sprite = weaponSelectEnableSprite;
														}
														else{
																weaponSelectSprites[buttonID].sprite = weaponSelectDisabledSprite;
														}
								}
						}

						/// <summary>
						/// Applies the same stock rules as SetupPlayerWeaponSprites and
						/// UpdateAirStrikeInformation to input instead of sprites, so what looks
						/// enabled can be pressed; cancel is enabled only outside the tutorial.
						/// </summary>
						private void SetupPlayerWeaponInput(){

								if(!clEngine.tutorialModeActive){
										cancelWeaponButton.SetInputEnabled(true);
								}

								for(int i=0; i<weaponSelectButtons.Length; i++){
										if(i==cAIR_STRIKE_BUTTON_ID){
												int lStock = clGameRefs.pShop.mGetProductStock(clShop.cSHOP_INDEX_MODS, 2);
														if(lStock>0){
																weaponSelectButtons[i].SetInputEnabled(true);
														}
														else{
																weaponSelectButtons[i].SetInputEnabled(false);
														}
										}
										else{
												int lStock2 = clGameRefs.pShop.mGetProductStock(clShop.cSHOP_INDEX_TEMPORARY_WEAPONS, i);
														if(lStock2==1 || clEngine.MOD_AmmoCrate){
																weaponSelectButtons[i].SetInputEnabled(true);
														}
														else{
																weaponSelectButtons[i].SetInputEnabled(false);
														}

										}
								}
						}

						private void DisableWeaponButtons(){
								// Cancel and every selection button are disabled together; this is
								// used at start and after any select or cancel.
								cancelWeaponButton.SetInputEnabled(false);
										for(int i=0; i<weaponSelectButtons.Length; i++){
												weaponSelectButtons[i].SetInputEnabled(false);
										}
						}

						private void SetupPowerups(){
				// Timer and slot count are reset and every icon is hidden before refilling; the
				// tutorial shows no icons.
				processPowerups = false;
				lastpowerupSlotID = 0;
				powerupsElapsedTime = 0f;
				HidePowerupSprites();

								if(clEngine.tutorialModeActive)
										return;

						// Each active mod takes the next slot in this order: coin x2, magnet,
						// double damage, ammo crate. Its icon is loaded from Menus/StoreIcons by
						// the shop's image name. With only magnet and ammo crate active, they fill
						// slots 0 and 1, so powerupSprites needs a slot for every active mod.
						if(clEngine.MOD_CoinX2){
								string lCoin2 = "Menus/StoreIcons/"+clGameRefs.pShop.mGetProductImage(clShop.cSHOP_INDEX_MODS, 1);
								powerupSprites[lastpowerupSlotID].sprite = Resources.Load<Sprite>(lCoin2);
								powerupSprites[lastpowerupSlotID].enabled = true;
								lastpowerupSlotID++;
						}

						if(clEngine.MOD_Magnet){
								string lMagnet = "Menus/StoreIcons/"+clGameRefs.pShop.mGetProductImage(clShop.cSHOP_INDEX_MODS, 0);
								powerupSprites[lastpowerupSlotID].sprite = Resources.Load<Sprite>(lMagnet);
								powerupSprites[lastpowerupSlotID].enabled = true;
								lastpowerupSlotID++;
						}

						if(clEngine.MOD_DoubleDamage){
								
								string lDouble = "Menus/StoreIcons/"+clGameRefs.pShop.mGetProductImage(clShop.cSHOP_INDEX_MODS, 3);
								powerupSprites[lastpowerupSlotID].sprite = Resources.Load<Sprite>(lDouble);
								powerupSprites[lastpowerupSlotID].enabled = true;
								lastpowerupSlotID++;
						}

						if(clEngine.MOD_AmmoCrate){
								string lAmmoCrate = "Menus/StoreIcons/"+clGameRefs.pShop.mGetProductImage(clShop.cSHOP_INDEX_MODS, 4);
								powerupSprites[lastpowerupSlotID].sprite = Resources.Load<Sprite>(lAmmoCrate);
								powerupSprites[lastpowerupSlotID].enabled = true;
								lastpowerupSlotID++;
						}

								// The display timer runs only if at least one icon was shown.
								if(lastpowerupSlotID>0){
										processPowerups = true;
									//timer should start now
									//stay around 2.5sec and then disappear
								}

					}

						private void HidePowerupSprites(){

								for(int i=0; i<powerupSprites.Length; i++){
										powerupSprites[i].enabled = false;
									}

						}

	/// <summary>
	/// Repaints sprites after the tutorial's weapon set changes; input follows when Update next
	/// calls TutorialSetupWeaponInput.
	/// </summary>
	public void TutorialUpdateWeaponSet(){
			TutorialSpriteSetup();
	}

		private void TutorialSpriteSetup(){
				// Each known set gives exactly one button the enabled sprite; a set matching no
				// case leaves the sprites as they were.
				switch(clTutorial.instance.weaponsAvailableSet){

						case clTutorial.cWEAPONS_SET_PISTOL:
							for(int i=0; i<weaponSelectButtons.Length; i++){
									if(i==clWeapon.cWEAPON_ID_PISTOL){
												weaponSelectSprites[i].sprite = weaponSelectEnableSprite;
											}
									else{
											weaponSelectSprites[i].sprite = weaponSelectDisabledSprite;
									}
							}
							break;

						case clTutorial.cWEAPONS_SET_MINI_GUN:
							for(int i=0; i<weaponSelectButtons.Length; i++){
									if(i==clWeapon.cWEAPON_ID_MINIGUN){
											weaponSelectSprites[i].sprite = weaponSelectEnableSprite;
									}
									else{
											weaponSelectSprites[i].sprite = weaponSelectDisabledSprite;
									}
							}
							break;

						case clTutorial.cWEAPONS_SET_AIR_STRIKE:

							for(int i=0; i<weaponSelectButtons.Length; i++){
									if(i==cAIR_STRIKE_BUTTON_ID){
											weaponSelectSprites[i].sprite = weaponSelectEnableSprite;
									}
									else{
											weaponSelectSprites[i].sprite = weaponSelectDisabledSprite;
									}
							}

							break;

						}

				}

		private void TutorialSetupWeaponInput(){


				// This is the input counterpart of TutorialSpriteSetup: the same single button is
				// enabled per set. Cancel is not touched here, so in the tutorial it stays
				// disabled.
				switch(clTutorial.instance.weaponsAvailableSet){

						case clTutorial.cWEAPONS_SET_PISTOL:
								//enable only teh crawler
									for(int i=0; i<weaponSelectButtons.Length; i++){
											if(i==clWeapon.cWEAPON_ID_PISTOL){
													weaponSelectButtons[i].SetInputEnabled(true);
														//catch only that weapon
												}
											else{
													weaponSelectButtons[i].SetInputEnabled(false);
											}
									}
									break;


							case clTutorial.cWEAPONS_SET_MINI_GUN:
								//enable only teh MG
										for(int i=0; i<weaponSelectButtons.Length; i++){
												if(i==clWeapon.cWEAPON_ID_MINIGUN){
														weaponSelectButtons[i].SetInputEnabled(true);
													//catch only that weapon
												}
												else{
														weaponSelectButtons[i].SetInputEnabled(false);
												}
										}
									break;

									case clTutorial.cWEAPONS_SET_AIR_STRIKE:
								//enable only airstrike button
										for(int i=0; i<weaponSelectButtons.Length; i++){
												if(i==cAIR_STRIKE_BUTTON_ID){
														weaponSelectButtons[i].SetInputEnabled(true);
													//catch only that weapon
												}
												else{
														weaponSelectButtons[i].SetInputEnabled(false);
												}
										}

									break;

					}

		}
						}
