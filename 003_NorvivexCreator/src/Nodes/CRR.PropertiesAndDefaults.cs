/*
 * Builds and then defaults the property set of a CRR node that carries a speaker matrix and an
 * advanced matrix. CreatePropertyList calls MakeProperties first, which reads the mic, telecon,
 * voicelift, aux and front-enable templates to fix the channel and matrix counts and to expand
 * per-channel templates. It then calls MakeBankProperties twice per matrix row, expanding one bank
 * template into one property per output column, and makes the graphics, switch counts, port
 * visibility and port labels from the result. SetDefaultValue and its helpers later rewrite
 * cross-point and level values by name, using the same names: speaker cells are row and column
 * 1-based, advanced cells are row 1-based and column 0-based. UpdateActionProperties clones the
 * fourth action's properties for every action slot above four.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>Made once: CreatePropertyList makes the graphics of a new block before its ports are read.</summary>
        protected override void InitializeGraphics()
        {
            // The guard makes repeat calls do nothing once Body exists, so CreatePropertyList can
            // call this even when the graphics were already made.
            if (Body == null)
                base.InitializeGraphics();
        }

        /// <summary>
        /// Step order matters: MakeProperties must run first because it sets CountOfMatrixInput and
        /// CountOfMatrixOutput, which the bank loops and MakeBankProperties read, and the port
        /// steps at the end need the graphics, which are made only after every property exists.
        /// </summary>
        protected override void CreatePropertyList()
        {
            PropertiesList = MakeProperties(NodeInfo.CreatorPropertyInfoList);
            // Both advanced counts are set before the loops because MakeBankProperties sizes the
            // advanced arrays and runs their column loops from CountOfCrrMatrixOutput.
            CountOfCrrMatrixInput = GetCrrMatrixInputCount();
            CountOfCrrMatrixOutput = GetCrrMatrixOutputCount();
            // The speaker rows take the first quarter of the bank template lists. For example,
            // with BankCount 8 this is 2: row 0 uses lists 0 and 2, row 1 uses lists 1 and 3, and
            // rows 2 and up fall back to lists 0 and 2.
            int bankPropListSize = NodeInfo.BankCount / 4;
            // Each row adds two collections. Each collection goes to both PropertiesList and
            // BankPropertyList in the same order, so BankPropertyList holds 2 × CountOfMatrixInput
            // speaker collections ahead of the advanced ones.
            for (int index = 0; index < CountOfMatrixInput; index++)
            {
                CreatorPropertyCollection bankProperties; 
                // Rows past the number of templates reuse the first template. MakeBankProperties
                // renames every clone with the row number, so the reused rows still get distinct
                // names.
                if (index >= bankPropListSize)
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(0));
                }
                else
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(index));
                }
                PropertiesList.AddRange(bankProperties);
                BankPropertyList.Add(bankProperties);


                if (index >= bankPropListSize)
                {
                    // The fallback for the second collection is the list at bankPropListSize, the
                    // same list row 0 gets.
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(bankPropListSize));
                }
                else
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(index + bankPropListSize));
                }
                PropertiesList.AddRange(bankProperties);
                BankPropertyList.Add(bankProperties);
            }
            //Create bank records for advanced matrix (4)
            bankPropListSize = NodeInfo.BankCount / 2;
            // The advanced rows use templates from half of BankCount onward. With BankCount 8, row
            // 0 uses lists 4 and 6, row 1 uses 5 and 7, and rows 2 and up use the fixed lists 4
            // and 6.
            for (int index = 0; index < CountOfCrrMatrixInput; index++)
            {
                CreatorPropertyCollection bankProperties;
                if (index >= 2)
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(4));
                }
                else
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(index + bankPropListSize));
                }
                PropertiesList.AddRange(bankProperties);
                BankPropertyList.Add(bankProperties);

                // The test is the same as the one above. It picks the second template for the same
                // row, two lists further on.
                if (index >= 2)
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(6));
                }
                else
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(index + bankPropListSize + 2));
                }

                PropertiesList.AddRange(bankProperties);
                BankPropertyList.Add(bankProperties);
            }

            // The switch counts, port visibility and port label properties below work on the
            // ports, so a new block makes them here, from the properties made above.
            InitializeGraphics();

            // One extra switch is added when a program source is enabled. It pairs with the
            // program-mute slot that UpdateActionProperties gives action 5.
            int programSwitchCount = 0;
            if (IsProgramSrcEnabled())
            {
                programSwitchCount = 1;
            }

            // Four fixed switches plus one per telecon and the optional program switch. For
            // example, 2 telecons with a program source give 2 + 1 + 4 = 7 triggers and 7 actions.
            int numOfSwitch = CountOfTelecon + programSwitchCount + 4;

            // The flag is held true only across the two count assignments and is cleared before
            // the visibility and label steps that follow.
            skipUpdatePortObjectBounds = true;
            TriggerCount = numOfSwitch;
            ActionCount = numOfSwitch;
            skipUpdatePortObjectBounds = false;
            InitializePortVisibility();
            UpdatePortLabelProperty();
        }

        public void SetDefaultRoomName()// used to set value from 'friendly name' for 'roomName' property when its blank on reload macro.
        {
            GetProperty(PROP_ROOM_NAME).SetValue(LabelString);
        }

        /// <summary>
        /// The non-mic source flag is set first. The speaker defaults after it read
        /// PROP_FRONT_ENABLE, CountOfVoicelift and the matrix counts, which are already fixed by
        /// MakeProperties.
        /// </summary>
        public void SetDefaultValue()
        {
            GetProperty(PROP_RM_NONMIC_SRC).SetValue(ContainsStereoInTelecons() || ContainsStereoInPrograms());
            SetDefaultValueForSpeakerMatrix();
            SetDefaultValueForAdvancedMatrix();
        }

        /// <summary>
        /// update the default mute state
        /// </summary>
        private void UpdateMuteSelection()
        {
            // Only column 0 of each advanced row is reset, to the same default
            // GetDefaultValueForCrrMatrixCrossPoint gives when the properties are made. Missing
            // properties are skipped.
            for (int inIndex = 0; inIndex < CountOfCrrMatrixInput; inIndex++)
            {
                var prop = GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (inIndex + 1) + "_0");
                if (prop != null)
                {
                    prop.SetValue(GetDefaultValueForCrrMatrixCrossPoint(inIndex, 0));
                }
            }
        }

        /// <summary>
        /// Walks every advanced cell. A missing cross-point property is skipped, while the level
        /// default is applied for every cell whether or not the cross point exists.
        /// </summary>
        private void SetDefaultValueForAdvancedMatrix()
        {
            for (int inIndex = 0; inIndex < CountOfCrrMatrixInput; inIndex++)
            {
                for (int outIndex = 0; outIndex < CountOfCrrMatrixOutput; outIndex++)
                {
                    // Advanced names use a 1-based row and a 0-based column. For example, row
                    // index 1 and column 0 give PROP_CRR_MATRIX_CROSS_POINT + "2_0".
                    var prop = GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (inIndex + 1) + "_" + outIndex);
                    if (prop != null)
                    {
                        prop.SetValue(GetDefaultValueForCrrMatrixCrossPoint(inIndex, outIndex));
                    }
                    SetDefaultValueForCrrMatrixLevel(inIndex, outIndex);
                }
            }
        }

        /// <summary>
        /// Every speaker cross point and level must exist for all rows and columns, because
        /// GetProperty results are used here without a null test. Levels are all set to 0.0, and
        /// the routing rule matches GetDefaultValueForSpeakerMatrixCrossPoint.
        /// </summary>
        private void SetDefaultValueForSpeakerMatrix()
        {
            for (int inIndex = 0; inIndex < CountOfMatrixInput; inIndex++)
            {
                string propAdr;

                // Example: with ActualCountOfMic 3, voicelift 2 and the front output enabled there
                // are 3 outputs. Row index 3 (names crossPoint…4_x) routes only to output 3, and
                // row index 4, present only when a telecon exists, routes to outputs 1 and 2 but
                // not 3.
                if (inIndex == ActualCountOfMic)// 'PC+USB' is mic when ver>=6.
                {
                    for (int outIndex = 0; outIndex < CountOfMatrixOutput; outIndex++)
                    {
                        propAdr = PropCrossPointActive + (inIndex + 1) + "_" + (outIndex + 1);

                        // With the front output off, this row routes to every output. With it on,
                        // it routes only to the last output, which MakeProperties adds as the
                        // front output.
                        if (!(bool)GetProperty(PROP_FRONT_ENABLE).GetValue())
                        {
                            GetProperty(propAdr).SetValue(true);
                        }
                        else
                        {
                            var value = (bool)GetProperty(PROP_FRONT_ENABLE).GetValue() && ((outIndex == (CountOfMatrixOutput - 1)));
                            GetProperty(propAdr).SetValue(value);
                        }
                    }
                }
                else if (inIndex == ActualCountOfMic + 1) //PGM is mic in from Ver6
                {
                    for (int outIndex = 0; outIndex < CountOfMatrixOutput; outIndex++)
                    {
                        propAdr = PropCrossPointActive + (inIndex + 1) + "_" + (outIndex + 1);

                        // With no voicelift outputs, this row is on everywhere it exists.
                        // Otherwise it avoids only the last output, and only while the front
                        // output is enabled.
                        if (CountOfVoicelift < 1)
                        {
                            GetProperty(propAdr).SetValue(true);
                        }
                        else
                        {
                            var value = !((bool)GetProperty(PROP_FRONT_ENABLE).GetValue()) || (outIndex != (CountOfMatrixOutput - 1));
                            GetProperty(propAdr).SetValue(value);
                        }
                    }
                }
                else
                {
                    // Every other row, including all mic rows below ActualCountOfMic, starts with
                    // no routing.
                    for (int outIndex = 0; outIndex < CountOfMatrixOutput; outIndex++)
                    {
                        propAdr = PropCrossPointActive + (inIndex + 1) + "_" + (outIndex + 1);
                        GetProperty(propAdr).SetValue(false);
                    }
                }

                for (int outIndex = 0; outIndex < CountOfMatrixOutput; outIndex++)
                {
                    propAdr = PropCrossPointLevel + (inIndex + 1) + "_" + (outIndex + 1);
                    GetProperty(propAdr).SetValue(0.0);
                }
            }

        }

        /// <summary>
        /// Gives the same answer for one cell that SetDefaultValueForSpeakerMatrix writes for the
        /// whole matrix. Indexes are 0-based here, while the property names are 1-based.
        /// </summary>
        private bool GetDefaultValueForSpeakerMatrixCrossPoint(int inIndex, int outIndex)
        {
            if (inIndex == ActualCountOfMic) // 'PC+USB' is mic when ver>=6.
            {
                if (!(bool)GetProperty(PROP_FRONT_ENABLE).GetValue())
                {
                    return true;
                }
                else
                {
                    return (bool)GetProperty(PROP_FRONT_ENABLE).GetValue() && ((outIndex == (CountOfMatrixOutput - 1)));
                }
            }
            else if (inIndex == ActualCountOfMic + 1) //PGM is mic in from Ver6
            {
                if (CountOfVoicelift < 1)
                {
                    return true;
                }
                else
                {
                    return !((bool)GetProperty(PROP_FRONT_ENABLE).GetValue()) || (outIndex != (CountOfMatrixOutput - 1));
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every speaker level defaults to 0.0 whatever the cell, which is the same value
        /// SetDefaultValueForSpeakerMatrix writes.
        /// </summary>
        private double GetDefaultValueForSpeakerMatrixLevel(int inIndex, int outIndex)
        {
            return 0.0;
        }

        /// <summary>
        /// Only nodePropertyInfoList[0] is read. Slot 0 is cloned from it and every later column is
        /// cloned from slot 0, then renamed for this row and column. The name of that first entry
        /// picks one of four kinds, tested in this order: advanced level, advanced cross point,
        /// speaker level, and speaker cross point.
        /// </summary>
        protected override CreatorPropertyCollection MakeBankProperties(int bankIndex, CreatorPropertyInfo[] nodePropertyInfoList)
        {


            // Advanced kinds get one slot per advanced output, and speaker kinds one per speaker
            // output. Slot 0 is always written, so the chosen count must be at least 1.
            var propDescList = new CreatorPropertyInfo[nodePropertyInfoList[0].Name.Contains(PROP_CRR_MATRIX_LEVEL) || nodePropertyInfoList[0].Name.Contains(PROP_CRR_MATRIX_CROSS_POINT) ? CountOfCrrMatrixOutput : CountOfMatrixOutput];

            propDescList[0] = nodePropertyInfoList[0].Clone();
            bool browsable = false;
            if (propDescList[0].Name.Contains(PROP_CRR_MATRIX_LEVEL))
            {
                // Advanced level column 0 is always hidden. Columns 1 and up ask
                // GetCrrMatrixPropertyBrowsable with false, while the cross-point branch asks with
                // true.
                browsable = false;
                propDescList[0].DisplayName = "Advanced Matrix Cross Point Level (" + (bankIndex + 1) + ", " + 0 + ")";
                // Advanced columns are 0-based. For example, bankIndex 1 and outIndex 2 give the
                // name PROP_CRR_MATRIX_LEVEL + "2_2" and the display name "Advanced Matrix Cross
                // Point Level (2, 2)".
                propDescList[0].Name = PROP_CRR_MATRIX_LEVEL + (bankIndex + 1) + "_" + 0;
                propDescList[0].Browsable = browsable;
                propDescList[0].BrowsableTree = browsable;
                propDescList[0].Value = GetFirstLevelValueAtPropertyGenerating(bankIndex, 0);
                for (int outIndex = 1; outIndex < CountOfCrrMatrixOutput; outIndex++)
                {
                    browsable = GetCrrMatrixPropertyBrowsable(bankIndex, outIndex, false);
                    propDescList[outIndex] = propDescList[0].Clone();
                    propDescList[outIndex].DisplayName = "Advanced Matrix Cross Point Level (" + (bankIndex + 1) + ", " + outIndex + ")";
                    propDescList[outIndex].Name = PROP_CRR_MATRIX_LEVEL + (bankIndex + 1) + "_" + outIndex;
                    propDescList[outIndex].Browsable = browsable;
                    propDescList[outIndex].BrowsableTree = browsable;
                    propDescList[outIndex].Value = GetFirstLevelValueAtPropertyGenerating(bankIndex, outIndex);
                    // AllowCopy is set only on columns 1 and up, so column 0 keeps whatever the
                    // template carried.
                    propDescList[outIndex].AllowCopy = AllowsCopyAdvXPoints(bankIndex);
                }
            }
            else if (propDescList[0].Name.Contains(PROP_CRR_MATRIX_CROSS_POINT))
            {
                // Unlike the level column 0, cross-point column 0 takes its visibility from
                // GetCrrMatrixPropertyBrowsable, and its value from the same default
                // UpdateMuteSelection restores.
                browsable = GetCrrMatrixPropertyBrowsable(bankIndex, 0, true);
                propDescList[0].DisplayName = "Advanced Matrix Cross Point (" + (bankIndex + 1) + ", " + 0 + ")";
                propDescList[0].Name = PROP_CRR_MATRIX_CROSS_POINT + (bankIndex + 1) + "_" + 0;
                propDescList[0].Browsable = browsable;
                propDescList[0].BrowsableTree = browsable;
                propDescList[0].Value = GetDefaultValueForCrrMatrixCrossPoint(bankIndex, 0);
                for (int outIndex = 1; outIndex < CountOfCrrMatrixOutput; outIndex++)
                {
                    browsable = GetCrrMatrixPropertyBrowsable(bankIndex, outIndex, true);
                    propDescList[outIndex] = propDescList[0].Clone();
                    propDescList[outIndex].DisplayName = "Advanced Matrix Cross Point (" + (bankIndex + 1) + ", " + outIndex + ")";
                    propDescList[outIndex].Name = PROP_CRR_MATRIX_CROSS_POINT + (bankIndex + 1) + "_" + outIndex;
                    propDescList[outIndex].Browsable = browsable;
                    propDescList[outIndex].BrowsableTree = browsable;
                    propDescList[outIndex].Value = GetDefaultValueForCrrMatrixCrossPoint(bankIndex, outIndex);
                    propDescList[outIndex].AllowCopy = AllowsCopyAdvXPoints(bankIndex);
                }
            }
            else if (propDescList[0].Name.Contains(PropCrossPointLevel))
            {
                // Speaker columns are 1-based. For example, bankIndex 0 and outIndex 1 give
                // PropCrossPointLevel + "1_2". Visibility depends only on the row, and values stay
                // as cloned from the template.
                propDescList[0].DisplayName = "Cross Point Level (" + (bankIndex + 1) + ", " + 1 + ")";
                propDescList[0].Name = PropCrossPointLevel + (bankIndex + 1) + "_" + 1;
                propDescList[0].Browsable = GetSpeakerMatrixPropertyBrowsable(bankIndex);
                propDescList[0].BrowsableTree = GetSpeakerMatrixPropertyBrowsable(bankIndex);

                for (int outIndex = 1; outIndex < CountOfMatrixOutput; outIndex++)
                {
                    propDescList[outIndex] = propDescList[0].Clone();
                    propDescList[outIndex].DisplayName = "Cross Point Level (" + (bankIndex + 1) + ", " + (outIndex + 1) + ")";
                    propDescList[outIndex].Name = PropCrossPointLevel + (bankIndex + 1) + "_" + (outIndex + 1);
                    propDescList[outIndex].Browsable = GetSpeakerMatrixPropertyBrowsable(bankIndex);
                    propDescList[outIndex].BrowsableTree = GetSpeakerMatrixPropertyBrowsable(bankIndex);
                }
            }
            else
            {
                // Any name that matched none of the three prefixes becomes a speaker cross point
                // named with PropCrossPointActive.
                propDescList[0].DisplayName = "Cross Point (" + (bankIndex + 1) + ", " + 1 + ")";
                propDescList[0].Name = PropCrossPointActive + (bankIndex + 1) + "_" + 1;
                propDescList[0].Browsable = GetSpeakerMatrixPropertyBrowsable(bankIndex);
                propDescList[0].BrowsableTree = GetSpeakerMatrixPropertyBrowsable(bankIndex);

                for (int outIndex = 1; outIndex < CountOfMatrixOutput; outIndex++)
                {
                    propDescList[outIndex] = propDescList[0].Clone();
                    propDescList[outIndex].DisplayName = "Cross Point (" + (bankIndex + 1) + ", " + (outIndex + 1) + ")";
                    propDescList[outIndex].Name = PropCrossPointActive + (bankIndex + 1) + "_" + (outIndex + 1);
                    propDescList[outIndex].Browsable = GetSpeakerMatrixPropertyBrowsable(bankIndex);
                    propDescList[outIndex].BrowsableTree = GetSpeakerMatrixPropertyBrowsable(bankIndex);
                }
            }

            // The base MakeProperties builds the collection, so this class's MakeProperties
            // override, which expands channel templates, is not applied to bank properties.
            return base.MakeProperties(propDescList);
        }

        /// <summary>
        /// Fixes the channel counts from the template values, then rebuilds the info list. Each
        /// named template must be present, because Find returns null for a missing name and the
        /// casts below would then throw.
        /// </summary>
        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            var nodePropDescList = new List<CreatorPropertyInfo>(nodePropertyInfoList);

            var micInputsProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals(PROP_MIC_INPUTS);
            });

            var teleconInputsProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals(PROP_TELECON_INPUTS);
            });

            var voiceLiftProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals(PROP_VOICE_LIFT);
            });

            var auxCount = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals(PROP_AUX_COUNT);
            });

            var frontEnableProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals(PROP_FRONT_ENABLE);
            });

            CountOfMic = (int)micInputsProp.Value;
            CountOfTelecon = (int)teleconInputsProp.Value;
            // The room count is always reset to 0 here, whatever the templates hold.
            CountOfRooms = 0;
            CountOfVoicelift = (int)voiceLiftProp.Value;
            CountOfAux = (int)auxCount.Value;

            // One matrix row per counted mic, one more row, and a telecon row only when telecons
            // exist. For example, ActualCountOfMic 4 with one telecon gives 6 rows, and with none
            // gives 5.
            CountOfMatrixInput = (0 < CountOfTelecon) ? ActualCountOfMic + 2 : ActualCountOfMic + 1;

            // The front output adds one column after the voicelift outputs, so it is always the
            // last column. This is why the speaker defaults test CountOfMatrixOutput - 1. For
            // example, voicelift 2 with front enabled gives 3 columns.
            CountOfMatrixOutput = ((bool)frontEnableProp.Value) ? CountOfVoicelift + 1 : CountOfVoicelift;

            var propertyInfoList = new List<CreatorPropertyInfo>();
            // The entries before the telecon template (teleconLevel1) are copied as they are.
            int baseCount = nodePropDescList.FindIndex(item => item.Name.Equals("teleconLevel1"));
            for (int i = 0; i < baseCount; i++)
            {
                propertyInfoList.Add(nodePropertyInfoList[i]);
            }
            // The telecon level and mute templates are kept only when there is at least one
            // telecon. The other templates below are always kept, even when their count is 0.
            if (0 < CountOfTelecon)
            {

                var teleconLevelProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
                {
                    return item.Name.Equals("teleconLevel1");
                });


                propertyInfoList.Add(teleconLevelProp);

                var teleconMuteProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
                {
                    return item.Name.Equals("teleconMute1");
                });

                propertyInfoList.Add(teleconMuteProp);
                int indexSkip = 2;
                // Telecons 2 and up each get a level and mute clone renamed from "1".
                // NetListIndex2 moves by 2, 4, 6 and so on, so a template value "10" gives telecon
                // 2 "12" and telecon 3 "14". The value must parse as an integer.
                for (int index = 0; index < CountOfTelecon - 1; index++)
                {
                    string strOffsetIndex = (2 + index).ToString();
                    var cloneTeleconLevelProp = teleconLevelProp.Clone("1", strOffsetIndex);
                    cloneTeleconLevelProp.NetListIndex2 = (int.Parse(cloneTeleconLevelProp.NetListIndex2) + indexSkip).ToString();
                    propertyInfoList.Add(cloneTeleconLevelProp);

                    var cloneTeleconMuteProp = teleconMuteProp.Clone("1", strOffsetIndex);
                    cloneTeleconMuteProp.NetListIndex2 = (int.Parse(cloneTeleconMuteProp.NetListIndex2) + indexSkip).ToString();
                    propertyInfoList.Add(cloneTeleconMuteProp);
                    indexSkip += 2;
                }
            }

            var teleconInputProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals("telSrc1");
            });

            // The single templates are added in a fixed order. Their clones follow in the loops
            // below, so every "…1" entry comes before its numbered copies.
            propertyInfoList.Add(teleconInputProp);
            var auxInputProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals("auxSrc1");
            });
            propertyInfoList.Add(auxInputProp);

            var leftportLabelProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals("leftPortLabel1");
            });
            propertyInfoList.Add(leftportLabelProp);

            var rightportLabelProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals("rightPortLabel1");
            });
            propertyInfoList.Add(rightportLabelProp);

            var micNameProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals("inName1");
            });
            propertyInfoList.Add(micNameProp);

            var voicelistProp = nodePropDescList.Find(delegate (CreatorPropertyInfo item)
            {
                return item.Name.Equals("outName1");
            });
            propertyInfoList.Add(voicelistProp);

            // Telecon and aux sources add count - 1 clones numbered from 2, giving names 1..count
            // in total.
            for (int index = 0; index < CountOfTelecon - 1; index++)
            {
                string strOffsetIndex = (2 + index).ToString();
                var cloneTeleconProp = teleconInputProp.Clone("1", strOffsetIndex);
                propertyInfoList.Add(cloneTeleconProp);
            }

            for (int index = 0; index < (CountOfAux - 1); index++)
            {
                string strOffsetIndex = (2 + index).ToString();
                var cloneAuxProp = auxInputProp.Clone("1", strOffsetIndex);
                propertyInfoList.Add(cloneAuxProp);
            }

            // The label lists are read from NodeInfo's own property list, not from the parameter.
            // A value "A,B,C" has three entries, so two clones, leftPortLabel2 and leftPortLabel3,
            // are added next to the template.
            var leftLabelStrs = NodeInfo.NodePropertyInfoList.Find(p => { return p.Name.Equals(PROP_LEFT_LABEL_LIST); }).Value.ToString().Split(',');
            for (int i = 0; i < leftLabelStrs.Length - 1; i++)
            {
                string strOffsetIndex = (2 + i).ToString();
                var cloneleftPortLabelProp = leftportLabelProp.Clone("1", strOffsetIndex);
                propertyInfoList.Add(cloneleftPortLabelProp);
            }

            var rightLabelStrs = NodeInfo.NodePropertyInfoList.Find(p => { return p.Name.Equals(PROP_RIGHT_LABEL_LIST); }).Value.ToString().Split(',');
            for (int i = 0; i < rightLabelStrs.Length - 1; i++)
            {
                string strOffsetIndex = (2 + i).ToString();
                var cloneRightPortLabelProp = rightportLabelProp.Clone("1", strOffsetIndex);
                propertyInfoList.Add(cloneRightPortLabelProp);
            }

            // This loop makes CountOfMic clones rather than count - 1. For example, 4 mics give
            // inName2..inName5 next to inName1.
            for (int index = 0; index < CountOfMic; index++)
            {
                string strOffsetIndex = (2 + index).ToString();
                var cloneMicNameProp = micNameProp.Clone("1", strOffsetIndex);
                propertyInfoList.Add(cloneMicNameProp);
            }

            // Voicelift names follow the count - 1 pattern, so with voicelift 2 there are outName1
            // and outName2.
            for (int index = 0; index < CountOfVoicelift - 1; index++)
            {
                string strOffsetIndex = (2 + index).ToString();
                var cloneVoicelistProp = voicelistProp.Clone("1", strOffsetIndex);
                propertyInfoList.Add(cloneVoicelistProp);
            }



            // The base MakeProperties turns the rebuilt info list into the collection that
            // CreatePropertyList then extends with the bank properties.
            return base.MakeProperties(propertyInfoList.ToArray());
        }

        private void UpdateActionProperties(int newActionCount)
        {
            // Action 4's four properties are the templates for every higher action slot. A
            // template that is missing means that kind is not created for any slot.
            string muteSourcePropAdr = PropActionProperty + 4;
            CreatorProperty muteSourcePropClone = GetProperty(muteSourcePropAdr);

            string muteStatePropAdr = PropActionState + 4;
            CreatorProperty muteStatePropClone = GetProperty(muteStatePropAdr);

            string muteLabelPropAdr = PropActionLabel + 4;
            CreatorProperty muteLabelPropClone = GetProperty(muteLabelPropAdr);

            string muteLabelSuffixPropAdr = PropActionPortLabel + 4;
            CreatorProperty muteLabelSuffixPropClone = GetProperty(muteLabelSuffixPropAdr);


            // Slots from 5 up to newActionCount get properties. A property that already exists is
            // left as it is, so a call with the same or a smaller count adds nothing.
            for (int index = 5; index <= newActionCount; index++)
            {
                int teleconIndex;

                // With a program source, slot 5 belongs to the program and telecons start at slot
                // 6. For example, slot 6 maps to telecon 1 with a program source, and to telecon 2
                // without one.
                if (!IsProgramSrcEnabled())
                {
                    teleconIndex = index - 4;
                }
                else
                {
                    teleconIndex = (index - 4) - 1;
                }

                string strIndex;
                if (muteSourcePropClone != null)
                {
                    strIndex = PropActionProperty + index;
                    if (GetProperty(strIndex) == null)
                    {
                        CreatorPropertyInfo clonedMuteSourceject = muteSourcePropClone.Info.Clone(muteSourcePropAdr, strIndex);

                        // Program mute
                        if (index == 5 && IsProgramSrcEnabled())
                        {
                            // The program mute source and the "P" label suffix below both use the
                            // same slot-5 test, so the two stay paired.
                            clonedMuteSourceject.Value = PROP_PROGRAM_MUTE;
                        }
                        else
                        {
                            clonedMuteSourceject.Value = PROP_TELECON_MUTE + teleconIndex.ToString();
                        }
                        clonedMuteSourceject.DisplayName = ActionPropertyPrefix + " " + index;

                        // Each clone is made into a property, added to the node and then has its
                        // events bound. A null result skips both steps.
                        CreatorProperty clonedProp = NodeProperty.CreateInstance(this, clonedMuteSourceject);
                        if (clonedProp != null)
                        {
                            AddClonedProperty(clonedProp);

                            RebindPropertyEvents((NodeProperty)clonedProp);
                        }
                    }
                }

                if (muteStatePropClone != null)
                {
                    strIndex = PropActionState + index;
                    if (GetProperty(strIndex) == null)
                    {
                        CreatorPropertyInfo clonedMuteSourceject = muteStatePropClone.Info.Clone(muteStatePropAdr, strIndex);
                        clonedMuteSourceject.DisplayName = ActionPropertyPrefix + " State " + index;
                        // Unlike the other cloned kinds, the state property's NetListIndex2 is set
                        // to the slot number itself.
                        clonedMuteSourceject.NetListIndex2 = index.ToString();

                        CreatorProperty clonedProp = NodeProperty.CreateInstance(this, clonedMuteSourceject);
                        if (clonedProp != null)
                        {
                            AddClonedProperty(clonedProp);

                            RebindPropertyEvents((NodeProperty)clonedProp);
                        }
                    }
                }

                if (muteLabelPropClone != null)
                {
                    strIndex = PropActionLabel + index;
                    if (GetProperty(strIndex) == null)
                    {
                        CreatorPropertyInfo clonedMuteSourceject = muteLabelPropClone.Info.Clone(muteLabelPropAdr, strIndex);
                        clonedMuteSourceject.DisplayName = ActionPropertyPrefix + " Label " + index;

                        CreatorProperty clonedProp = NodeProperty.CreateInstance(this, clonedMuteSourceject);
                        if (clonedProp != null)
                        {
                            AddClonedProperty(clonedProp);

                            RebindPropertyEvents((NodeProperty)clonedProp);
                        }
                    }
                }

                if (muteLabelSuffixPropClone != null)
                {
                    strIndex = PropActionPortLabel + index;
                    if (GetProperty(strIndex) == null)
                    {
                        CreatorPropertyInfo clonedMuteSourceject = muteLabelSuffixPropClone.Info.Clone(muteLabelSuffixPropAdr, strIndex);

                        if (index == 5 && IsProgramSrcEnabled())
                        {
                            clonedMuteSourceject.Value = "P";
                        }
                        else
                        {
                            // The label suffix is the telecon number, matching the
                            // PROP_TELECON_MUTE number chosen for the same slot above.
                            clonedMuteSourceject.Value = teleconIndex.ToString();
                        }

                        CreatorProperty clonedProp = NodeProperty.CreateInstance(this, clonedMuteSourceject);
                        if (clonedProp != null)
                        {
                            AddClonedProperty(clonedProp);

                            RebindPropertyEvents((NodeProperty)clonedProp);
                        }
                    }
                }
            }
        }
    }
}
