using System;
using System.Windows.Forms;

namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        #region Cabecera

        /// <summary>
        /// Runs before a tab change. Setting e.Cancel keeps the current tab. Nothing is checked
        /// until isReady is true. The checks are independent ifs, so one target tab can trigger
        /// more than one prompt in sequence.
        /// </summary>
        private void HandleTabSelecting(object sender, TabControlCancelEventArgs e)
        {

            //ANTES DE SELECIONAR UNA PESTAÑA HACEMOS UN CHEQUEO PREVIO
            if (isReady)
            {
                //CHEQUEO DE CAMBIOS
                if (e.TabPage.Name == EncodedStringTable.ReadPrefixedString(21630) && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
                {
                    // Any answer other than No resets the primary tab and lets the switch go
                    // ahead. Only an explicit No cancels it.
                    lastDialogResult = ConfirmYesNo("c01b1db924f7076177488bd081832d307");
                    if (lastDialogResult == DialogResult.No) e.Cancel = true;
                    else ResetPrimaryTab();
                }

                //SIN CAMBIOS, PERO CON CONFIGURACION PREVIA GENERADA EN DIGAMMA
                if (e.TabPage.Name == EncodedStringTable.ReadPrefixedString(21630) && AppSettings.IsRunning)
                {
                    // Yes resets the primary tab. No keeps the current data and only restyles the
                    // series. Cancel stops the tab change. Any other result falls through with no
                    // action and the switch proceeds.
                    lastDialogResult = AskSaveChanges("c0074f4523c97004206f108b3da4142d6");
                    if (lastDialogResult == DialogResult.Yes) ResetPrimaryTab();
                    else if (lastDialogResult == DialogResult.No) ApplySeriesStyle("cc026c4b682c3059172fc634fbdb8c602");
                    else if (lastDialogResult == DialogResult.Cancel) e.Cancel = true;
                }

                //SIN CAMBIOS, PERO ESTAN LOS COEFICIENTES
                if (e.TabPage.Name == EncodedStringTable.ReadPrefixedString(21630) && !AppSettings.IsRunning)
                    ApplySeriesStyle("cb1b9704f2bb477c0370b57047db97ff9");

                //CAMBIOS REALIZADOS EN EL DISEÑO
                if (e.TabPage.Name == EncodedStringTable.ReadPrefixedString(22108) && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
                {
                    // This mirrors the primary-tab check for the secondary tab. Only No cancels;
                    // any other answer resets the secondary tab.
                    lastDialogResult = ConfirmYesNo("ccdd19db2f2dd8329f90a5819316618d8");
                    if (lastDialogResult == DialogResult.No) e.Cancel = true;
                    else ResetSecondaryTab();
                }

                //SIN CAMBIOS, PERO ESTA GENERADO CON DIGAMMA
                if (e.TabPage.Name == EncodedStringTable.ReadPrefixedString(22108) && AppSettings.IsRunning)
                {
                    // Same three-way handling as the primary tab, applied to the secondary tab's
                    // reset.
                    lastDialogResult = AskSaveChanges("cc4cedefd157202365d74b4e693f8992c");
                    if (lastDialogResult == DialogResult.Yes) ResetSecondaryTab();
                    else if (lastDialogResult == DialogResult.No) ApplySeriesStyle("cc026c4b682c3059172fc634fbdb8c602");
                    else if (lastDialogResult == DialogResult.Cancel) e.Cancel = true;
                }

                //DE LA PESTAÑA PARTICIONES A LA PESTAÑA COEFICIENTES
                if (e.TabPage.Name == "spectrumParamsTabPage")
                {
                    // The coefficients page is rebuilt on every entry, so earlier edits to its
                    // controls are overwritten by the recalculated state.
                    PrepareInstallPage();

                }

                //DE LA PESTAÑA COEFICIENTES A LA PESTAÑA REVISAR
                if (e.TabPage.Name == "tabDataTabPage")
                {
                    // The flag is set before the chart type is updated, so UpdateChartTypeState
                    // sees the review page as opened.
                    RunState.ReviewOpened = true;
                    UpdateChartTypeState();
                    ApplySeriesStyle("cc026c4b682c3059172fc634fbdb8c602");
                }
            }
        }

        /// <summary>
        /// Prepares the coefficients page. IsInverted stays true for the whole method and is
        /// cleared at the end. The early return for an index of -1 clears it before returning.
        /// </summary>
        private void PrepareInstallPage()
        {
            AppSettings.IsInverted = true;

            // The series style and the disabled start button are applied before UpdateNavigation,
            // which may enable StartButton again depending on SelectedRootIndex and EnableCheck.
            ApplySeriesStyle("c70623d04ad68465ee6c94a444117099f");
            StartButton.Enabled = false;
            UpdateNavigation();

            //CALCULAR LAS FRECUENCIAS ANGULARES DE CORTE
            bool updated = UpdateRunState(true);

            //SI SE HA SELECCIONADO FIR LIMPIAMOS LA GRAFICA Y EL NUMERO DE TAPS
            int x;
            // Either window mode resets the vectors and seeds the two inputs before the limits and
            // grid are recalculated.
            if (FirstModeCheck.Checked || SecondModeCheck.Checked)
            {
                ResizeVectors();

                //ESTABLEZCO EL NUMERO DE TAPS QUE SE HA CALCULADO
                RealInput.Text = 0.5.ToString();
                // The tap count is SamplingRate/20 rounded up. For example, a SamplingRate of 45 gives
                // Ceiling(2.25) = 3, and 40 gives exactly 2.
                EndUpDown.Text = Convert.ToString((int)Math.Ceiling(AppSettings.SamplingRate / 20.0));
            }

            //ACTUALIZAR INFORMACION DEL ANCHO DE BANDA, PENDIENTE ETC...
            ValidateLimits();

            //CARGAR LOS DATOS EN EL DATAGRIDVIEW DE COEFICIENTES
            ValidateParameters();

            //PARA EL CASO EN QUE HAYA SOLO DOS BANDAS CONTROLAMOS LOS ELEMENTOS EN ESTA PESTAÑA
            if (FixedPointMath.QuantizationSettings.Mode == 2)
            {
                // Mode 2 forces the IIR option on and locks both window modes, the option checkbox
                // and the menu button.
                EnableCheck.Checked = true;
                SecondModeCheck.Enabled = false;
                FirstModeCheck.Enabled = false;
                EnableOptionCheckBox.Enabled = false;
                MenuButton.Enabled = false;
            }
            else
            {
                // Outside mode 2, the window modes are re-enabled only once the review page has
                // been opened. Otherwise they keep their previous enabled state.
                if (RunState.ReviewOpened)
                {
                    SecondModeCheck.Enabled = true;
                    FirstModeCheck.Enabled = true;
                }

                MenuButton.Enabled = true;
            }

            //PARA EL CASO DE ESTILO IIR     
            if (EnableCheck.Checked)
            {
                // The IIR option checkbox is unlocked here only outside mode 2, so the lock set
                // above for mode 2 is kept.
                if (FixedPointMath.QuantizationSettings.Mode != 2)
                    EnableOptionCheckBox.Enabled = true;

                InputCombo.Enabled = false;
                ResultLabel.Enabled = false;
                applyButton2.Enabled = false;
                StartButton.Text = "L";
                ChainCheck.Text = "H";

                // A SelectedRootIndex of -1 means nothing is selected. In that case the selection is
                // only seeded if the combo has items.
                if (AppSettings.SelectedRootIndex > -1)
                {
                    x = GetSelectedRootSection();
                    if (x == -1)
                    {
                        // Resets IsInverted to false and returns before the window-mode
                        // block runs.
                        AppSettings.IsInverted = false;
                        return;
                    }
                    else if (x == 0)
                    {
                        // Index 0 shows the overall gain with five decimals, for example 0.5 is
                        // shown as 0.50000.
                        InputCombo.Text = String.Format("{0:0.00000}", FilterDesigner.NumGain);
                        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500) && FilterSettings.IsEnabled)
                        {
                            // When SectionTotal is 0 or more this always picks 0. The else branch
                            // is reached only when SectionTotal is negative.
                            if (FilterDesigner.SectionTotal - 1 >= 0)
                                PointCountCombo.SelectedIndex = 0;
                            else
                                PointCountCombo.SelectedIndex = FilterDesigner.SectionTotal;
                        }
                        else
                            PointCountCombo.SelectedIndex = 0;

                    }
                    else
                    {
                        // Positive indexes are 1-based into SectionWeights. For example, x = 2
                        // reads item 1 and selects combo entry 1. Any index above SectionTotal
                        // falls back to entry 0.
                        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500) && (x > 0 && x <= FilterDesigner.SectionTotal) && FilterSettings.IsEnabled)
                        {
                            InputCombo.Text =((double)FilterDesigner.SectionWeights.Values.get_Items(x - 1)).ToString("0.#####");
                            PointCountCombo.SelectedIndex = (x - 1);
                        }
                        else PointCountCombo.SelectedIndex = 0;
                    }

                    // SetControlsEnabled("Active") runs before the three explicit enables that
                    // follow, so those three always end up enabled.
                    SetControlsEnabled("Active");

                    InputCombo.Enabled = true;
                    ResultLabel.Enabled = true;
                    applyButton2.Enabled = true;
                }
                else{
                    // SelectedIndex is set only when the combo has items, because setting 0 on an
                    // empty combo would throw.
                    if(PointCountCombo.Items.Count > 0){
                        PointCountCombo.SelectedIndex = 0;
                        SetControlsEnabled("Active");
                    }                        
                }
            }

            //PARA EL CASO ESTILO VENTANA
            if (FirstModeCheck.Checked || SecondModeCheck.Checked)
            {
                // The window mode runs after the IIR block and overrides its enables. It also
                // clears the selection index so a later UpdateNavigation treats nothing as
                // selected.
                SetControlsEnabled("ActiveForWindow");
                EnableOptionCheckBox.Enabled = false;
                OptionsGroupBox.Enabled = false;
                applyButton2.Enabled = false;

                //INICIALIZO EL INDICE DE SELECCION DE LA VENTANA
                AppSettings.SelectedRootIndex = -1;
                ApplyMarkerStyle(false);
                StartButton.Enabled = true;

                //VENTANA
                ShowStatus(FirstModeCheck.Checked ? "name8f4dc1c12025d5c7" : "nameb81431ebb7217e7d3", 1);

                //PARA EL CASO DE ESTILO VENTANA   
                StartButton.Text = "V/I";
                // The IIR labels "L"/"H" are replaced here with the window-mode labels.
                ChainCheck.Text = "J";
            }

            // IsInverted is cleared on this normal exit path.
            AppSettings.IsInverted = false;

        }

        /// <summary>
        /// Unknown mode strings change nothing. "Inactive" enables only the first five controls and
        /// leaves the rest unchanged.
        /// </summary>
        private void SetControlsEnabled(string mode)
        {

            //MODO ACTIVE
            if (mode == "Active")
            {
                PointCountCombo.Enabled = true;          //filter method
                choiceLabel.Enabled = true;          //filter method
                LockCheckBox.Enabled = true;          //filter method
                InputCombo.Enabled = true;           //Fc1
                ResultLabel.Enabled = true;          //Fc2
                RealInput.Enabled = true;          //K
                EndUpDown.Enabled = true;          //num of taps
                ChainCheck.Enabled = true;          //J,H
                sizeLabel.Enabled = true;          //K
                spaceLabel.Enabled = true;          //num of Taps
                pathLabel.Enabled = true;          //etiqueta unidades
            }

            //MODO INACTIVE CON modo ventana seleccionaro
            if (mode == "Inactive")
            {
                PointCountCombo.Enabled = true;          //filter method
                choiceLabel.Enabled = true;          //filter method
                LockCheckBox.Enabled = true;          //filter method
                InputCombo.Enabled = true;           //Fc1
                ResultLabel.Enabled = true;          //Fc2
            }

            //MODO INACTIVE CON modo ventana count =0
            if (mode == "ActiveForWindow")
            {
                bool v = false;

                // With an empty combo, the selection-related controls are disabled, but the
                // numeric inputs are still enabled.
                if (PointCountCombo.Items.Count > 0) v = true;

                PointCountCombo.Enabled = v;          //filter method
                choiceLabel.Enabled = v;          //filter method
                LockCheckBox.Enabled = v;          //filter method
                InputCombo.Enabled = v;           //Fc1
                ResultLabel.Enabled = v;          //Fc2

                
                RealInput.Enabled = true;          //K
                EndUpDown.Enabled = true;          //num of taps       
                ChainCheck.Enabled = true;          //J,H
                sizeLabel.Enabled = true;           //K
                spaceLabel.Enabled = true;          //num of Taps
                pathLabel.Enabled = true;          //etiqueta unidades
            }

            //MODO DISABLE
            if (mode == "Disable")
            {
                PointCountCombo.Enabled = false;          //filter method
                choiceLabel.Enabled = false;          //filter method
                LockCheckBox.Enabled = false;          //filter method
                InputCombo.Enabled = false;           //Fc1
                ResultLabel.Enabled = false;          //Fc2
                RealInput.Enabled = false;          //K
                EndUpDown.Enabled = false;          //num of taps
                ChainCheck.Enabled = false;          //J,H
                sizeLabel.Enabled = false;           //K
                spaceLabel.Enabled = false;          //num of Taps
                pathLabel.Enabled = false;          //etiqueta unidades
            }
        }

        /// <summary>
        /// With IIR checked and no selection, every input is disabled. Otherwise the inputs are
        /// enabled, but in IIR mode StartButton is disabled again after the shared enable.
        /// </summary>
        private void UpdateNavigation()
        {
            if (AppSettings.SelectedRootIndex == -1 && EnableCheck.Checked)
            {
                InputCombo.Enabled = false;
                ResultLabel.Enabled = false;
                StartButton.Enabled = false;
                sizeLabel.Enabled = false;
                RealInput.Enabled = false;
                EndUpDown.Enabled = false;
                spaceLabel.Enabled = false;
                pathLabel.Enabled = false;
                ChainCheck.Enabled = false;
                applyButton2.Enabled = false;                //specification details
            }
            else
            {
                StartButton.Enabled = true;
                if (EnableCheck.Checked)
                {
                    InputCombo.Enabled = true;
                    ResultLabel.Enabled = true;
                    StartButton.Enabled = false;
                }
                sizeLabel.Enabled = true;
                RealInput.Enabled = true;
                EndUpDown.Enabled = true;
                spaceLabel.Enabled = true;
                pathLabel.Enabled = true;
                ChainCheck.Enabled = true;
                applyButton2.Enabled = true;               //specification details
            }
        }

        /// <summary>
        /// Level runs from 0 to 3. Any other level shows the text but keeps the previous icon and
        /// stores that level.
        /// </summary>
        public void ShowStatus(string message, int level)
        {
            try
            {
                //0 - OK
                //1 - Informacion general
                //2 - Warning
                //3 - Error

                if (AppSettings.ActiveChannel > 1 && level == 1)
                {
                    // Once a warning or error is showing, info messages are dropped so they cannot
                    // hide it. Levels 0, 2 and 3 still replace it.
                    return;
                }

                //SI ESTA OCULTO NO OSTRAMOS EL RESPONSE
                if (!AppSettings.IsStable)
                {
                    // When not focused, the message is discarded, an error icon with blank text is
                    // shown, and ActiveChannel is set to 3. That suppresses later info messages.
                    StatusLabel.Text = "";
                    StatusLabel.Image = ImageResources.error;
                    AppSettings.ActiveChannel = 3;
                }
                else
                {
                    StatusLabel.Text = message;

                    if (level == 0) StatusLabel.Image = ImageResources.Complete_ok;
                    else if (level == 1) StatusLabel.Image = ImageResources.information;
                    else if (level == 2) StatusLabel.Image = ImageResources.warning;
                    else if (level == 3) StatusLabel.Image = ImageResources.error;

                    AppSettings.ActiveChannel = level;
                }

                // The strip is refreshed at once so the status appears during long work on the UI
                // thread. Any exception here is swallowed silently.
                statusStrip.Refresh();
            }
            catch { ;}
        }
        #endregion
    }
}
