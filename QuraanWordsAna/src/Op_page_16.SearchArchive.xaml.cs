/*
 * Code-behind for a page that reopens a saved search archive entry: it fills four sura pickers
 * from cached JSON, asks the backend for the entry's two word ranges and their positions, shows
 * the two result lists with counts, refreshes two search counters, and opens a popup to update the
 * entry. Every backend request is a GET to one "/api/SpAdABCGet/" route, whose path is built from
 * the shared fields xOpX, intA to intE, strA to strE, datA, datB and anaStep. Each step overwrites
 * only a few of these fields and sends whatever the earlier steps left in the rest, so the order
 * of the steps decides each full URL. Results come back as JSON lists of sp_MobApp_ABC_Get, and
 * only the first row is read unless a whole list is shown.
 */
#region [.Usings.]
using System;
using System.Net.Http;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using QuraanWordsAna.Models;
using Rg.Plugins.Popup.Services;
using QuraanWordsAna.Helpers;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Interfaces.Animations;
#endregion


namespace QuraanWordsAna.Views
{


	public partial class Op_page_16 : ContentPage
	{



        #region [.Diclarations.]

        #endregion




        private void LoadItemsBack()
		{
			try
			{
				// Each of the four pickers is cleared and bound to its own freshly deserialized,
				// sorted copy of the cached sura list. Each one sits in its own try, so a failure
				// in one picker does not stop the others from loading.
				GAslcSuraF.Items.Clear();
				var strJson = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
				// Ordering by INTX_A sets the picker positions that GetArchFilBack relies on
				// later, when it maps a one-based value to a SelectedIndex.
				GAslcSuraF.ItemsSource = strJson.OrderBy(x => x.INTX_A).ToList();
			}
			catch (Exception ex) { }

			try
			{
				GAslcSuraT.Items.Clear();
				var strJson = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
				GAslcSuraT.ItemsSource = strJson.OrderBy(x => x.INTX_A).ToList();
			}
			catch (Exception ex) { }

			try
			{
				GBslcSuraF.Items.Clear();
				var strJson = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
				GBslcSuraF.ItemsSource = strJson.OrderBy(x => x.INTX_A).ToList();
			}
			catch (Exception ex) { }

			try
			{
				GBslcSuraT.Items.Clear();
				var strJson = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(Settings.svDF_SuraNamS_Streem);
				GBslcSuraT.ItemsSource = strJson.OrderBy(x => x.INTX_A).ToList();
			}
			catch (Exception ex) { }
		}





		#region [.Refreshed.]
		/// <summary>
		/// Asks the backend for two counters, one after the other, and stores each in a field and
		/// in Settings. The two requests sit in separate try blocks, so a failure in the first does
		/// not stop the second.
		/// </summary>
		public async void ShdAnaRef()
		{
			try
			{
                // Operation 244 is sent with intA fixed at 16. The other fields keep their current
                // values, and these become part of the URL.
                xOpX = 244;
                intA = 16;

				var _754 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
				IsBusy = true;
				var _754Rslt = await httpClient.GetStringAsync(_754);
				IsBusy = false;
				var prod754 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_754Rslt);

				// Only the first row's INTX_A is read. An empty list throws here, and the catch
				// then leaves PubSrchCnt and its setting at their previous values.
				PubSrchCnt = Convert.ToInt32(prod754[0].INTX_A);
				Settings.svSYS_PubSrchNo = PubSrchCnt;
			}
			catch (Exception ex) { IsBusy = false; }






			try
			{
				// The second counter is zeroed before the request. If the request fails, both the
				// field and the setting read 0 rather than a stale count.
				Settings.svSYS_SpSrchNo = 0;
				SpSrchCnt = 0;

				xOpX = 243;
				intA = Settings.svSYS_AccNo;
				
				var _754 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
				IsBusy = true;
				var _754Rslt = await httpClient.GetStringAsync(_754);
				IsBusy = false;
				var prod754 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_754Rslt);

				SpSrchCnt = Convert.ToInt32(prod754[0].INTX_A);
				Settings.svSYS_SpSrchNo = SpSrchCnt;
			}
			catch (Exception ex) { IsBusy = false; }
		}



		/// <summary>
		/// Rebuilds the page for the archive entry SrchFilNo. It resets the view, reads the entry
		/// header and its four range positions, looks up the words for those positions, loads the
		/// two result lists, and then moves the pickers and entries to each position. Get242DataA
		/// and Get242DataB run after the main try, whether or not it completed.
		/// </summary>
		public async void GetArchFilBack()
		{
			try
			{

				// Clearing the lists and setting both counts to "-" means that any step whose
				// result is empty or fails keeps showing this reset state.
				ItemsListViewA.ItemsSource = null;
				ItemsListViewB.ItemsSource = null;
				
				ShwListV = false;
				FindAShwX = false;
				FindBShwX = false;
				SrchCntFindA = "-";
				SrchCntFindB = "-";

				ImgtSuraFW = 0;

				#region [.SrchFilNameInfo.]
				try
				{
					// Operation 35 returns the header row. The four INTX_E to INTX_H values are
					// the range positions that the later steps look up, and any later check treats
					// 0 as "not set".
					xOpX = 35;
					intA = Settings.svSYS_AccNo;
					intB = SrchFilNo;
					var _125 = App.AzureBackendUrl + "/api/SpAdABCGet/"+ App.SchoXno.ToString() +"/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _125Rslt = await httpClient.GetStringAsync(_125);
					IsBusy = false;
					var prod125 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_125Rslt);

					SrchFilNam = prod125[0].STRX_A;
					SrchFilNotX = prod125[0].STRX_B;
					SrchFilNotXBy = prod125[0].STRX_C;
					FWOxRFGA = Convert.ToInt32(prod125[0].INTX_E);
					TWOxRTGA = Convert.ToInt32(prod125[0].INTX_F);
					FWOxRFGB = Convert.ToInt32(prod125[0].INTX_G);
					TWOxRTGB = Convert.ToInt32(prod125[0].INTX_H);

					// Each nonzero position is resolved through operation 67. The "from" lookup
					// resets FilSpAtxt, and the "to" lookup appends " || " and its own text. For
					// example, "A" and then "B" give "A || B". When the "from" position is 0, the
					// append builds on whatever FilSpAtxt already held.
					if (FWOxRFGA != 0)
					{
						try
						{
							FilSpAtxt = "";

							xOpX = 67;
							// intB still holds SrchFilNo from the header request. It is sent again
							// with each of these operation 67 lookups.
							intA = FWOxRFGA;
							var _144 = App.AzureBackendUrl + "/api/SpAdABCGet/"+ App.SchoXno.ToString() +"/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
							IsBusy = true;
							var _144Rslt = await httpClient.GetStringAsync(_144);
							IsBusy = false;
							var prod144 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_144Rslt);

							FilSpAtxt = prod144[0].STRX_C;
							FWOxRFGAWRD = prod144[0].STRX_A;
						}
						catch (Exception ex) { }

					}
					if (TWOxRTGA != 0)
					{
						try
						{

							xOpX = 67;
							intA = TWOxRTGA;
							var _150 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
							IsBusy = true;
							var _150Rslt = await httpClient.GetStringAsync(_150);
							IsBusy = false;
							var prod150 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_150Rslt);

							FilSpAtxt = FilSpAtxt + " || " + prod150[0].STRX_C;
							TWOxRTGAWRD = prod150[0].STRX_A;
						}
						catch (Exception ex) { }
					}

					if (FWOxRFGB != 0)
					{
						try
						{

							FilSpBtxt = "";

							xOpX = 67;
							intA = FWOxRFGB;
							var _156 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
							IsBusy = true;
							var _156Rslt = await httpClient.GetStringAsync(_156);
							IsBusy = false;
							var prod156 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_156Rslt);

							FilSpBtxt = prod156[0].STRX_C;
							FWOxRFGBWRD = prod156[0].STRX_A;
						}
						catch (Exception ex) { }

					}
					if (TWOxRTGB != 0)
					{
						try
						{

							xOpX = 67;
							intA = TWOxRTGB;
							var _162 = App.AzureBackendUrl + "/api/SpAdABCGet/"+ App.SchoXno.ToString() +"/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
							IsBusy = true;
							var _162Rslt = await httpClient.GetStringAsync(_162);
							IsBusy = false;
							var prod162 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_162Rslt);

							FilSpBtxt = FilSpBtxt + " || " + prod162[0].STRX_C;
							TWOxRTGBWRD = prod162[0].STRX_A;
						}
						catch (Exception ex) { }
					}
					// STRX_L and STRX_M carry the checkbox state as text: "0" clears the box and
					// "1" checks it. Any other number leaves the box unchanged, and a non-numeric
					// value throws and is caught below.
					if (Convert.ToInt16(prod125[0].STRX_L) == 0)
					{
						ChkA.IsChecked = false;
					}
					else if (Convert.ToInt16(prod125[0].STRX_L) == 1)
					{
						ChkA.IsChecked = true;
					}
					if (Convert.ToInt16(prod125[0].STRX_M) == 0)
					{
						ChkB.IsChecked = false;
					}
					else if (Convert.ToInt16(prod125[0].STRX_M) == 1)
					{
						ChkB.IsChecked = true;
					}
				}
				catch (Exception ex) { }
				#endregion


				#region [.SrchResult_FindA.]
				try
				{
					// Operation 36 is called twice, with intC set to 1 and then to 2, to fetch the
					// two result lists. The last value of intC stays in the shared field for every
					// request that follows.
					xOpX = 36;
					intA = Settings.svSYS_AccNo;
					intB = SrchFilNo;
					intC = 1;
					var _168 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _168Rslt = await httpClient.GetStringAsync(_168);
					IsBusy = false;
					// The raw JSON is kept in ListViewAStreem. The list is only deserialized when
					// the response is not null, not "" and not "[]". An empty result leaves
					// ItemsSource null and the count at "-".
					ListViewAStreem = _168Rslt;

					if (_168Rslt != null && _168Rslt != "" && _168Rslt != "[]")
					{
						var prod168 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewAStreem);
						ItemsListViewA.ItemsSource = prod168.OrderBy(x => x.INTX_A).ToList();

						// The count is shown wrapped in parentheses. For example, 12 rows display
						// as " ( 12 )".
						SrchCntFindA = " ( " + prod168.Count().ToString() + " )";
					}
				}
				catch (Exception ex) { }
				#endregion

				
				#region [.SrchResult_FindB.]
				try
				{
					xOpX = 36;
					intA = Settings.svSYS_AccNo;
					intB = SrchFilNo;
					intC = 2;
					var _174 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _174Rslt = await httpClient.GetStringAsync(_174);
					IsBusy = false;
					ListViewBStreem = _174Rslt;
					if (_174Rslt != null && _174Rslt != "" && _174Rslt != "[]")
					{
						ItemsListViewB.ItemsSource = null;
						var prod174 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(ListViewBStreem);
						ItemsListViewB.ItemsSource = prod174.OrderBy(x => x.INTX_A).ToList();
						
						SrchCntFindB = " ( " + prod174.Count().ToString() + " )";
					}
				}
				catch (Exception ex) { }
				#endregion


				#region [.SetSuraDataFGA.]
				// IsSavedGAF is true only while this block sets the "from" fields of the first
				// range. The catch is empty, so the flag is lowered even when the lookup throws.
				IsSavedGAF = true;
				try
				{
					xOpX = 67;
					intA = FWOxRFGA;
					var _170 = App.AzureBackendUrl + "/api/SpAdABCGet/"+ App.SchoXno.ToString() +"/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _170Rslt = await httpClient.GetStringAsync(_170);
					IsBusy = false;
					var prod170 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_170Rslt);

					// From the operation 67 row, INTX_C fills the aya entry, INTX_E the word
					// entry, and INTX_B the sura. Both the picker and EntGAslcSuraF receive the
					// sura value.
					GAentSuraFAya.Text = prod170[0].INTX_C.ToString();
					GAentSuraFW.Text = prod170[0].INTX_E.ToString();
					// INTX_B is one-based and SelectedIndex is zero-based. For example, a value of
					// 3 selects index 2, the third sura in the list sorted by INTX_A. A value of 0
					// gives -1, which clears the selection.
					GAslcSuraF.SelectedIndex = Convert.ToInt32(prod170[0].INTX_B) - 1;
					EntGAslcSuraF.Text = Convert.ToInt32(prod170[0].INTX_B).ToString();
				}
				catch (Exception ex) { }
				IsSavedGAF = false;
				#endregion

				#region [.SetSuraDataFGAT.]
				// This block repeats the same steps for the "to" position of the first range.
				// While it runs, IsSavedGAT is raised instead.
				IsSavedGAT = true;
				try
				{
					xOpX = 67;
					intA = TWOxRTGA;
					var _172 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _172Rslt = await httpClient.GetStringAsync(_172);
					IsBusy = false;
					var prod172 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_172Rslt);

					GAentSuraTAya.Text = prod172[0].INTX_C.ToString();
					GAentSuraTW.Text = prod172[0].INTX_E.ToString();
					GAslcSuraT.SelectedIndex = Convert.ToInt32(prod172[0].INTX_B) - 1;
					EntGAslcSuraT.Text = Convert.ToInt32(prod172[0].INTX_B).ToString();
				}
				catch (Exception ex) { }
				IsSavedGAT = false;
				#endregion


				#region [.SetSuraDataPBF.]
				// This block does the same for the "from" position of the second range, filling
				// the GB fields. IsSavedGBF is raised around it.
				IsSavedGBF = true;
				try
				{

					xOpX = 67;
					intA = FWOxRFGB;
					var _191 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _191Rslt = await httpClient.GetStringAsync(_191);
					IsBusy = false;
					var prod191 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_191Rslt);


					GBentSuraFAya.Text = prod191[0].INTX_C.ToString();
					GBentSuraFW.Text = prod191[0].INTX_E.ToString();
					GBslcSuraF.SelectedIndex = Convert.ToInt32(prod191[0].INTX_B) - 1;
					EntGBslcSuraF.Text = Convert.ToInt32(prod191[0].INTX_B).ToString();
				}
				catch (Exception ex) { }
				IsSavedGBF = false;
				#endregion

				#region [.SetSuraDataPBT.]
				// This block does the same for the "to" position of the second range. IsSavedGBT
				// is raised around it.
				IsSavedGBT = true;
				try
				{

					xOpX = 67;
					intA = TWOxRTGB;
					var _100 = App.AzureBackendUrl + "/api/SpAdABCGet/" + App.SchoXno.ToString() + "/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
					IsBusy = true;
					var _100Rslt = await httpClient.GetStringAsync(_100);
					IsBusy = false;
					var prod100 = JsonConvert.DeserializeObject<List<sp_MobApp_ABC_Get>>(_100Rslt);

					GBentSuraTAya.Text = prod100[0].INTX_C.ToString();
					GBentSuraTW.Text = prod100[0].INTX_E.ToString();
					GBslcSuraT.SelectedIndex = Convert.ToInt32(prod100[0].INTX_B) - 1;
					EntGBslcSuraT.Text = Convert.ToInt32(prod100[0].INTX_B).ToString();
				}
				catch (Exception ex) { }
				IsSavedGBT = false;
				#endregion

				// tmpCtmp is incremented only when the outer try reaches this point. The inner
				// blocks catch their own failures and do not prevent this.
				tmpCtmp += 1;
			}
			catch (Exception ex) { }

			// These two calls run outside the try, after the header and lists have been loaded or
			// have failed.
			Get242DataA();
			Get242DataB();
		}
		#endregion





		#region [.SearchingFn.]
		[Obsolete]
		public async void GetSrchFilNo()
		{
			// All four range positions must be nonzero before the entry can be archived. The first
			// one that is missing shows an alert, moves focus to its picker and ends the method,
			// so at most one alert appears.
			if (FWOxRFGA == 0)
			{
				await DisplayAlert("تنبيه", "لم تقم بتحديد نطاق البحث حتى يتم ارشفته", "موافق");
				GAslcSuraF.Focus();
				return;
			}
			if (TWOxRTGA == 0)
			{
				await DisplayAlert("تنبيه", "لم تقم بتحديد نطاق البحث حتى يتم ارشفته", "موافق");
				GAslcSuraT.Focus();
				return;
			}
			if (FWOxRFGB == 0)
			{
				await DisplayAlert("تنبيه", "لم تقم بتحديد نطاق البحث حتى يتم ارشفته", "موافق");
				GBslcSuraF.Focus();
				return;
			}
			if (TWOxRTGB == 0)
			{
				await DisplayAlert("تنبيه", "لم تقم بتحديد نطاق البحث حتى يتم ارشفته", "موافق");
				GBslcSuraT.Focus();
				return;
			}


			try
			{
				// Operation 21 is sent with the account and SrchFilNo, and the raw response is
				// stored in Settings.svDF_ABC_21_Streem. intC and the other fields keep their
				// earlier values.
				xOpX = 21;
				intA = Settings.svSYS_AccNo;
				intB = SrchFilNo;
				var _125 = App.AzureBackendUrl + "/api/SpAdABCGet/"+ App.SchoXno.ToString() +"/" + xOpX.ToString() + "/" + intA.ToString() + "/" + intB.ToString() + "/" + intC.ToString() + "/" + intD.ToString() + "/" + intE.ToString() + "/" + strA + "/" + strB + "/" + strC + "/" + strD + "/" + strE + "/" + datA + "/" + datB + "/" + anaStep.ToString();
				IsBusy = true;
				Settings.svDF_ABC_21_Streem = await httpClient.GetStringAsync(_125);
				IsBusy = false;

				// The checkbox states are turned into 0 or 1 for the popup. Any state other than
				// true counts as 0.
				var StutsA = 0; if (ChkA.IsChecked == false) { StutsA = 0; } else if (ChkA.IsChecked == true) { StutsA = 1; }
				var StutsB = 0; if (ChkB.IsChecked == false) { StutsB = 0; } else if (ChkB.IsChecked == true) { StutsB = 1; }
				// The two search texts are joined with the " xx:_:xx " separator, so the popup
				// receives both in a single string.
				var AWordReT = entFindA.Text + " xx:_:xx " + entFindB.Text;

				// The popup receives the account, the entry number and name, the four positions,
				// the joined text and both flags. It slides in from the bottom and out toward the
				// top.
				var popupPage = new Op_page_16_upd(Settings.svSYS_AccNo, SrchFilNo, SrchFilNam, FWOxRFGA, TWOxRTGA, FWOxRFGB, TWOxRTGB, AWordReT, StutsA, StutsB);
				ScaleAnimation animator = new ScaleAnimation();
				animator.PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Bottom;
				animator.PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Top;
				popupPage.Animation = animator;
				await Rg.Plugins.Popup.Services.PopupNavigation.PushAsync(popupPage, true);
			}
			catch (Exception ex) { IsBusy = false; }
		}
		#endregion





		#region [.Clicks.]
		/// <summary>
		/// Scales the button up to twice its size and back, then closes the modal page. Any
		/// exception from the pop is swallowed.
		/// </summary>
		private async void arr2back_Clicked(object sender, EventArgs e)
		{
			await arr2back.ScaleTo(2, 100, Easing.CubicInOut);
			await Task.Delay(150);
			await arr2back.ScaleTo(1, 100, Easing.CubicIn);

			try { await Navigation.PopModalAsync(); } catch (Exception ex) { }
		}



		/// <summary>
		/// Fetches the usage guide for PGnAM into Settings before opening AAPageInfo, so the guide
		/// text is ready when that page starts. This only happens when Connectivity reports
		/// internet access; without it, an alert is shown instead.
		/// </summary>
		private async void PgInfo_Clicked(object sender, EventArgs e)
		{
			await PgInfo.ScaleTo(2, 100, Easing.CubicInOut);
			await Task.Delay(300);
			await PgInfo.ScaleTo(1, 100, Easing.CubicIn);

			if (Connectivity.NetworkAccess == NetworkAccess.Internet)
			{
				try
				{
					IsBusy = true;
					Settings.svDF_AppUseGuideStreem = await httpClient.GetStringAsync(App.AzureBackendUrl + "/api/SpAppUseGuide/"+ App.GuideSys.ToString() +"/" + PGnAM);
					IsBusy = false;
					await Navigation.PushModalAsync(new AAPageInfo(PGnAM, PgShwNam));
				}
				catch (Exception ex) { IsBusy = false; }
			}
			else
			{
				IsBusy = false;
				await DisplayAlert("تنبيه", "لايتوفر اتصال بالانترنت", "موافق");
				return;
			}
		}



		/// <summary>
		/// A selected result opens Op_page_1 with the row's INTX_C. When the selection is cleared,
		/// SelectedItem is null, the cast gives null and the method returns.
		/// </summary>
		private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			try
			{
				sp_MobApp_ABC_Get ABC = e.SelectedItem as sp_MobApp_ABC_Get;
				if (ABC == null)
					return;

				await Navigation.PushModalAsync(new Op_page_1(Convert.ToInt32(ABC.INTX_C)));
			}
			catch (Exception ex) { }
		}
		#endregion
	}
}
