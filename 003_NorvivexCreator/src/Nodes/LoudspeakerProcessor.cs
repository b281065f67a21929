/*
 * Models a loudspeaker processor node on top of the hybrid speaker EQ. It supplies its own editor
 * form and can lock or unlock the EQ properties together with the form's graph handles. It keeps
 * an alignment delay held in samples in step with a value in milliseconds. It writes and reads its
 * settings as a comma-separated net-list fragment under the node name SPPROC, with the serializer
 * and deserializer walking the same fixed field order. Loading a speaker preset copies gain,
 * polarity, band and delay values from the project's SmartBass speaker list into the properties,
 * each converted to the type the property already holds.
 */
using System;

using System.Windows.Forms;

using System.Text.RegularExpressions;

using Norvivex.LegoLib;

using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.SPModules.Views;
using System.Windows;

namespace Norvivex.Creator.Nodes
{
   /// <summary>
   /// Delay is kept twice: PROP_TIME holds a whole number of samples at 48000 per second, and
   /// PROP_NONSAMPLE holds the same delay in milliseconds, which is the value edited directly.
   /// </summary>
   public class LoudspeakerProcessor : HybridSpeakerEQ
   {
      public const string PROP_NONSAMPLE = "nonsample";
      public const string PROP_TIME = "alignmentDelay";
      public const string PROP_CHANNEL_LABEL_PREFIX = "label";

      public LoudspeakerProcessor():base()
      {
         // Which properties should be moved between left/right channels by dragging.
         LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
         RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;

         // Don't allow AlignmentDelay to be added to Timer.
         AllowAddToTimer = false;
      }

      /// <summary>
      /// The form created here is the one the lock and graph-dump methods cast to
      /// LoudspeakerProcessorForm.
      /// </summary>
      protected override AbstractForm CreateNodeForm()
      {
         return new LoudspeakerProcessorForm(this);
      }

      /// <summary>
      /// Locking marks every band property (freq, gain, QBW, type, BW and bypass followed by a band
      /// number) and the shared filter, gain, polarity and delay properties read-only, so one call
      /// freezes the whole EQ.
      /// </summary>
      public override void SetPEQLocks(bool lockValue)
      {
         // The form may not exist yet, so the graph handles are only locked when it does; the
         // property locks below apply either way.
         if(null != NodeForm)
         {
            ((LoudspeakerProcessorForm)NodeForm).GraphHandleLock = lockValue;
         }

         foreach(NodeProperty property in GetProperties())
         {
            if((Regex.IsMatch(property.Name, "^freq[0-9]+$")) ||
               (Regex.IsMatch(property.Name, "^gain[0-9]+$")) ||
               (Regex.IsMatch(property.Name, "^QBW[0-9]+$")) ||
               (Regex.IsMatch(property.Name, "^QBW[0-9]+$")) ||
               (Regex.IsMatch(property.Name, "^type[0-9]+$")) ||
               (Regex.IsMatch(property.Name, "^BW[0-9]+$")) ||
               (Regex.IsMatch(property.Name, "^bypass[0-9]+$")) ||
               (property.Name == PROP_BYPASS_ALL) ||
               (property.Name == PROP_BANDPASS_BYPASS_HI_PASS) ||
               (property.Name == PROP_BANDPASS_BYPASS_LO_PASS) ||
               (property.Name == PROP_HIGH_FREQ) ||
               (property.Name == PROP_LOW_FREQ) ||
               (property.Name == PROP_HIGH_TYPE) ||
               (property.Name == PROP_LOW_TYPE) ||
               (property.Name == PROP_EQ_GAIN) ||
               (property.Name == PROP_EQ_POLARITY) ||
               (property.Name == PROP_NONSAMPLE))
            {
               property.ReadOnly = lockValue;
            }
         }

         // Bands are numbered from 1 to BandCount, matching the numeric suffixes the patterns
         // above accept.
         for(int i = 1; i <= BandCount; i++)
         {
            DoTypeSideEffects(i, lockValue);
         }

         Locked = lockValue;
      }

      /// <summary>
      /// The base handler runs first, and the node's own delay handling happens only for a named
      /// property with a non-null new value.
      /// </summary>
      protected override void OnPropertyValueChanged(Object sender, CreatorPropertyEventArgs args)
      {
         base.OnPropertyValueChanged(sender, args);

         if(null == args.Property)
         {
            return;
         }

         if(null == args.NewValue)
         {
            return;
         }

         // A change to the sample count only marks the data modified; it does not write back to
         // the milliseconds value, so the two handlers do not trigger each other in a loop.
         if(args.Property.Name == PROP_TIME)
         {
            DataIsModified = true;
         }
         else if(args.Property.Name == PROP_NONSAMPLE)
         {
            // The milliseconds value is turned into samples, and the milliseconds are then
            // recomputed from the stored samples, so the shown time snaps to a whole sample.
            // Example: 1.01 ms gives 48.48, which rounds to 48 samples, and 48 * 1000 / 48000
            // writes back 1.000 ms.
            CreatorProperty nonsampleProp = GetProperty(PROP_TIME);
            double time = (double)args.NewValue;
            int samples = (int)Math.Round((48000.0 * time) / 1000.0);
            nonsampleProp.SetValue(samples);

            // Reading the value back instead of reusing the local keeps the displayed time tied to
            // whatever PROP_TIME actually accepted.
            samples = (int)GetProperty(PROP_TIME).GetValue();
            CreatorProperty delayProp = GetProperty(PROP_NONSAMPLE);
            time = samples * 1000 / 48000.0;
            // Rounds to three decimals, the precision of a millisecond value shown to the
            // microsecond.
            time = Math.Round(time * 1000.0) / 1000.0;
            delayProp.SetValue(time);
         }

      }


		/// <summary>
		/// Builds 500 frequency points from 20 Hz to 20 kHz on a log scale, hands them with the
		/// value array to the graph when the form is a loudspeaker form, and writes both arrays to
		/// a text file.
		/// </summary>
		public override void DumpCalculatedData(AbstractForm form)
		{
			float freqLo = 20.0f;
			float freqHi = 20000.0f;
			int pts = 500;
			bool logFreqScale = true;
			bool gainScale = true;

			double[] newFr = new double[pts];
			double[] newVals = new double[pts];

			ParametricEQ.GenerateFreqs(freqLo, freqHi, logFreqScale, pts, newFr);

			LoudspeakerProcessorForm frmSPEQ = form as LoudspeakerProcessorForm;
			if (null != frmSPEQ)
			{
				frmSPEQ.UpdateGraph(newFr, newVals, gainScale);
			}
			ParametricEQ.SaveDataToFile(newFr, newVals, @"C:\temp\dummyCalcSPEQData.txt", "");
		}

      public override string GetNetListNodeName()
      {
         return "SPPROC";
      }

      /// <summary>
      /// Field order here is the contract with SubClassDeserializeNetList: the quoted preset name,
      /// then ten values from the Norvivex-preset flag to the polarity. Adding, removing or moving
      /// a field means changing both methods together.
      /// </summary>
      protected override string SubClassSerializeNetList(CreatorPropertyCollection properties)
      {
         // The preset name is wrapped in double quotes so that a comma inside it does not split
         // the field when read back.
         string strList =  ":{" + "\"" + GetProperty(PROP_INITIAL_PRESET_NAME).GetValueString() + "\"" + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_IS_NORVIVEX_PRESET)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_EQ_GAIN)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_TIME)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_LOW_TYPE)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_LOW_FREQ)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_HIGH_TYPE)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_HIGH_FREQ)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_BANDPASS_BYPASS_HI_PASS)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_BANDPASS_BYPASS_LO_PASS)) + "," +
            SerializePropertyValueToNetList(FindProperty(properties, PROP_EQ_POLARITY)) +
            "}";
         return strList;
      }

      protected override void SubClassDeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
      {
         int index = 0;
         // Fields are split on commas that lie outside double quotes, so a quoted preset name may
         // contain commas.
         string[] propNameValuePairs = Regex.Split(propValuesNetList, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

         CreatorProperty defaultPresetProp = FindProperty(properties, PROP_INITIAL_PRESET_NAME);
         string netList = propNameValuePairs[index];
         // All quotes are removed from the name field, so a name with a quote in it will not come
         // back the same.
         netList = netList.Replace("\"", "");
         defaultPresetProp.SetValue(DeserializePropertyValueFromNetList(defaultPresetProp, netList));
         index++;

         CreatorProperty property = FindProperty(properties, PROP_IS_NORVIVEX_PRESET);
         // Each field is read strictly by position; fewer than eleven fields makes the indexing
         // throw.
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_EQ_GAIN);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_TIME);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_LOW_TYPE);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_LOW_FREQ);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_HIGH_TYPE);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_HIGH_FREQ);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_BANDPASS_BYPASS_HI_PASS);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_BANDPASS_BYPASS_LO_PASS);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
         property = FindProperty(properties, PROP_EQ_POLARITY);
         property.SetValue(DeserializePropertyValueFromNetList(property, propNameValuePairs[index++]));
      }

      /// <summary>
      /// Enum values use their own net-list spellings, QBW and BW doubles are written with three
      /// decimals, and ints get a ".0" suffix; anything else falls back to the base format.
      /// </summary>
      public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
      {
         if (null == property)
         {
            return "";
         }

         string netListVal;
         string name = property.Name;

         if (val is ParametricEQ.BandType)
         {
            netListVal = ParametricEQ.SerializeBandTypeToNetListString((ParametricEQ.BandType)val);
         }
         else if (val is ParametricEQ.CutType)
         {
            netListVal = ParametricEQ.SerializeCutTypeToNetListString((ParametricEQ.CutType)val);
         }
         else if (val is Crossover.FilterType)
         {
            netListVal = Crossover.SerializeFilterTypeToNetListString((Crossover.FilterType)val);
         }
         else if (val is double && (Regex.IsMatch(name, "^QBW[0-9]+$") || Regex.IsMatch(name, "^BW[0-9]+$")))
         {
            // Example: a bandwidth of 0.70710 is written as 0.707.
            netListVal = ((double)val).ToString("0.000");
         }
         else if (val is int)
         {
            // Example: 480 samples is written as 480.0, which the int branch of the deserializer
            // parses back as a double.
            netListVal = ((int)val) + ".0";
         }
         else{
            netListVal = base.SerializePropertyValueToNetList(property, val);
         }

         return netListVal;
      }

      /// <summary>
      /// The branch is chosen by the property's declared type rather than by the text. For the enum
      /// and int branches a parse error is logged and null is returned instead of throwing.
      /// </summary>
      public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
      {
         if ((null == property) || (null == netListVal))
         {
            return null;
         }

         object propertyVal = null;

         if (property.PropertyType == typeof(ParametricEQ.BandType))
         {
            try
            {
               propertyVal = ParametricEQ.DeserializeBandTypeFromNetListString(netListVal);
            }
            catch (Exception e)
            {
               ApplicationLog.Error(e);
            }
         }
         else if (property.PropertyType == typeof(Crossover.FilterType))
         {
            try
            {
               propertyVal = Crossover.DeserializeFilterTypeFromNetListString(netListVal);
            }
            catch (Exception e)
            {
               ApplicationLog.Error(e);
            }
         }
         else if (property.PropertyType == typeof(ParametricEQ.CutType))
         {
            try
            {
               propertyVal = ParametricEQ.DeserializeCutTypeFromNetListString(netListVal);
            }
            catch (Exception e)
            {
               ApplicationLog.Error(e);
            }
         }
         else if (property.PropertyType == typeof(int))
         {
            try
            {
               // Parsing uses the invariant culture; a failed parse is logged and null is returned.
               propertyVal = (int)double.Parse(netListVal, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
               ApplicationLog.Error(e);
            }
         }
         else
         {
            propertyVal = base.DeserializePropertyValueFromNetList(property, netListVal);
         }

         return propertyVal;
      }

      /// <summary>
      /// Loads the speaker's preset (found by its description, as the SmartBass wizard names it):
      /// the EQ gain, polarity and bands and the alignment delay; the preset's name is kept and
      /// the data counts as unmodified.
      /// </summary>
      public void LoadSpeakerPeq(string speakerName)
      {
         Config.SpeakerInfo speaker = null;
         // The first speaker whose description equals the given name wins; with no match the
         // method returns before touching any property.
         foreach (Config.SpeakerInfo info in General.IDEForm.Instance.ProjectConfiguration.SpeakersInfo.GetSmartBassSpeakerInfo())
         {
            if (info.Description == speakerName)
            {
               speaker = info;
               break;
            }
         }
         if (speaker == null)
            return;

         // The try/finally makes AfterSettingsLoaded run even when a setter throws, so the pair
         // stays balanced.
         BeforeSettingsLoaded();
         try
         {
            SetConverted(PROP_INITIAL_PRESET_NAME, speakerName);
            SetConverted(PROP_IS_NORVIVEX_PRESET, speaker.IsNorvivexPreset);
            if (speaker.peqInfo != null)
            {
               SetConverted(PROP_EQ_GAIN, speaker.peqInfo.EQGain);
               SetConverted(PROP_EQ_POLARITY, speaker.peqInfo.EQPolarity);
               if (speaker.peqInfo.BandList != null)
               {
                  foreach (Config.PEQBandInfo band in speaker.peqInfo.BandList)
                  {
                     // Band properties are addressed by prefix plus the band's index, for example
                     // PROP_FREQ + 3 for band 3; bands absent from the preset keep their current
                     // values.
                     SetConverted(PROP_FREQ + band.Index, band.Frequency);
                     SetConverted(PROP_GAIN + band.Index, band.Gain);
                     SetConverted(PROP_BYPASS + band.Index, band.Bypass);
                  }
               }
            }
            if (speaker.delayInfo != null)
               SetConverted(PROP_TIME, speaker.delayInfo.AlignmentDelay);
         }
         finally
         {
            AfterSettingsLoaded();
         }
         // Clearing the flag after the load makes a freshly loaded preset count as unmodified; it
         // is not reached if the load threw.
         DataIsModified = false;
      }

      /// <summary>Sets the property, when present and of a plain value type, to the value in that type.</summary>
      private void SetConverted(string propertyName, object value)
      {
         // A missing property, a null current value, an enum, or a value that cannot be converted
         // is skipped without error.
         CreatorProperty property = GetProperty(propertyName);
         object current = property != null ? property.GetValue() : null;
         if (current == null || current is Enum || !(current is IConvertible) || !(value is IConvertible))
            return;
         // The target type is the runtime type of the current value. Example: an int 5 written to
         // a property holding 0.0 becomes the double 5.0.
         object converted = Convert.ChangeType(value, current.GetType(), System.Globalization.CultureInfo.InvariantCulture);
         // SetValue is skipped when the converted value already equals the current one.
         if (!Equals(current, converted))
            property.SetValue(converted);
      }
   }
}
