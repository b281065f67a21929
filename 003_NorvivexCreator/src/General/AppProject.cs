/*
 * Keeps the editor's project-wide state in one lazily created AppProject: a temperature that also
 * yields a speed, fixed pools of parameter sets, groups, timers and sixteen preset slots, custom
 * items, version, info and a modified flag covering all graph documents. The pool classes hook
 * each member's events and forward them through static events, so panels subscribe in one place.
 * StoreHouse and its bottles copy nodes and links into parallel name and value lists and later
 * write them back by matching part IDs. Recalls go to connected ESP devices before being applied
 * locally, and window layout is kept in the current user's registry.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Forms;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Customs;
using Norvivex.Creator.Timers;
using Norvivex.Creator.Presets;
using Norvivex.Creator.View;
using Norvivex.Creator.Views;
using System.Drawing;
using System.Xml;

using System.Runtime.InteropServices;
using Northwoods.Go;

using Timer = Norvivex.Creator.Timers.Timer;
using NodePort = Norvivex.Creator.Nodes.Shared.NodePort;


namespace Norvivex.Creator.General
{
	/// <summary>
	/// Reached only through Instance, so every caller shares one object. Its constructor fills the
	/// preset list with empty slots before anything else runs.
	/// </summary>
	public class AppProject
	{
		#region Temperature data class and etc.

		/// <summary>
		/// Stores one temperature, always in Fahrenheit, with a range and step. Getters and setters
		/// convert to and from the chosen display unit, and a speed in feet or meters per second is
		/// derived from the temperature. Any change to the value makes Delay nodes inside ESPs
		/// recalculate.
		/// </summary>
		public class TemperatureData
		{
			/// <summary>
			/// Amount Inc and Dec add or subtract. It is applied in the current display unit and
			/// not converted, so one step is 1°C while Celsius is shown.
			/// </summary>
			private double m_dStep = 0;

			/// <summary>
			/// Default, minimum and maximum are Fahrenheit values. Max, Min and Default convert
			/// them when Celsius is shown, so 212 becomes 100.
			/// </summary>
			private double m_dDefault = 68;
			private double m_dMin = 0;
			private double m_dMax = 212;
			
			/// <summary>
			/// Current value in Fahrenheit. Both setters keep it within m_dMin..m_dMax.
			/// </summary>
			private double m_dTemperature = 0;

			public enum DEGREE_TYPE
			{
				Fahrenheit,
				Celecius
			}
			public enum SPEED_TYPE
			{
				FeetPerSecond,
				MeterPerSecond
			}
			private DEGREE_TYPE m_TemperatureType;
			private SPEED_TYPE m_SpeedType;

			/// <summary>
			/// Sets the same values as InitializeDataToDefault, but no form is attached yet, so
			/// nothing is refreshed.
			/// </summary>
			public TemperatureData()
			{

				m_dDefault = 68;
				m_dMin = 0;
				m_dMax = 212;
				m_dStep = 1;

				m_dTemperature = m_dDefault;
				m_TemperatureType = DEGREE_TYPE.Fahrenheit;
				m_SpeedType = SPEED_TYPE.FeetPerSecond;

				m_AssignForm = null;
			}

			/// <summary>
			/// Resets the range, the value and both units, then asks an attached Temperature form
			/// to reread them so its controls match the new values.
			/// </summary>
			public void InitializeDataToDefault()
			{
				m_dDefault = 68;
				m_dMin = 0;
				m_dMax = 212;
				m_dStep = 1;
				m_dTemperature = m_dDefault;
				m_TemperatureType = DEGREE_TYPE.Fahrenheit;
				m_SpeedType = SPEED_TYPE.FeetPerSecond;

				if(m_AssignForm != null){
					m_AssignForm.RefreshFromTemperatureData();
				}
			}

			/// <summary>
			/// Form refreshed after a reset or a load. AssignForm and FreeForm set and clear it,
			/// and while it is null those refreshes are skipped.
			/// </summary>
			Norvivex.Creator.Forms.Temperature m_AssignForm;
			public void AssignForm(Norvivex.Creator.Forms.Temperature TemperatureForm)
			{
				m_AssignForm = TemperatureForm;
			}
			
			public void FreeForm()
			{
				m_AssignForm = null;
			}

			/// <summary>
			/// Divides by 0.3048 meters per foot, so 343.7 m/s gives about 1127.6 ft/s.
			/// </summary>
			public static double MeterToFeet(double dMeter)
			{
				return dMeter / 0.3048;
			}
			public static double FeetToMeter(double dFeet)
			{
				return dFeet * 0.3048;
			}

			public static double CelcisuToFahrenheit(double dCelcius)
			{
				double dFahrenheit = 0;
				// 20°C gives 9*20/5+32 = 68°F.
				dFahrenheit = 9.0 * dCelcius / 5.0 + 32;
				return dFahrenheit;
			}

			/// <summary>
			/// Inverse of CelcisuToFahrenheit: 212°F gives 100°C and 68°F gives 20°C.
			/// </summary>
			public static double FahrenheitToClecius(double dFahrenheit)
			{
				// 5(F-32) / 9
				double dCelcius = 0;
				dCelcius = 5.0 * (dFahrenheit - 32.0) / 9.0;
				return dCelcius;
			}

			/// <summary>
			/// Linear rule of 331.5 m/s plus 0.61 per degree Celsius. At the default 68°F (20°C)
			/// this gives 331.5 + 12.2 = 343.7 m/s, and the 0..212°F range maps to about
			/// 320.7..392.5 m/s.
			/// </summary>
			public static double FahrenheitToMeterPerSecond(double dFahrenheit)
			{
				double dMetterPerSecond = 0;
				dMetterPerSecond = 331.5 + 0.61 * FahrenheitToClecius(dFahrenheit);
				return dMetterPerSecond;
			}

			/// <summary>
			/// Exact inverse of FahrenheitToMeterPerSecond: 343.7 m/s gives (343.7-331.5)/0.61 =
			/// 20°C, which becomes 68°F.
			/// </summary>
			public static double MeterPerSecondToFahrenheit(double dMeterPerSecond)
			{
				double dFahrenheit = 0;
				dFahrenheit = CelcisuToFahrenheit((dMeterPerSecond - 331.5) / 0.61);
				return dFahrenheit;
			}

			/// <summary>
			/// Brings a value in the given unit to the stored unit. SetTemperature uses it on
			/// display-unit input, and with Celsius, 30 gives 86.
			/// </summary>
			public double TemperatureDataToFahrenheit(double dData, DEGREE_TYPE DataType)
			{
				double dFahrenheit = 0;

				switch(DataType){
					case DEGREE_TYPE.Fahrenheit:
						dFahrenheit = dData;
						break;
					case DEGREE_TYPE.Celecius:
						dFahrenheit = CelcisuToFahrenheit(dData);
						break;
				}

				return dFahrenheit;
			}
			/// <summary>
			/// Counterpart that returns Celsius: Fahrenheit input 86 gives 30.
			/// </summary>
			public double TemperatureDataToCelecius(double dData, DEGREE_TYPE DataType)
			{
				double dCelecius = 0;

				switch(DataType){
					case DEGREE_TYPE.Fahrenheit:
						dCelecius = FahrenheitToClecius(dData);
						break;
					case DEGREE_TYPE.Celecius:
						dCelecius = dData;
						break;
				}

				return dCelecius;
			}

			/// <summary>
			/// Takes a value already in Fahrenheit and ignores the display unit, which is why
			/// Serialize uses it for the saved DataValue. The value is clamped (250 becomes 212),
			/// and the IDE change flag is set only if the value really moved. The value is then
			/// stored, and Delay nodes are told to recalculate. The result is returned in the
			/// display unit.
			/// </summary>
			public double SetTemperatureFahrenheit(double dTemperature)
			{
				if(dTemperature > m_dMax){
					dTemperature = m_dMax;
				}else if(dTemperature < m_dMin){
					dTemperature = m_dMin;
				}

				if(m_dTemperature != dTemperature){
					IDEForm.SetChangeFlag(true);
				}

				m_dTemperature = dTemperature;


				#region
				// Only nodes one level inside an ESP's drawing are visited.
				// AllDelayDataReCalculate runs once per property name starting with Output, so a
				// Delay with three such names recalculates three times.
				AbstractNode [] Nodes = AbstractNode.GetProjectNodes();
				foreach(AbstractNode node in Nodes){
					if(node is Norvivex.Creator.Nodes.ESP){
						foreach(Norvivex.Creator.Nodes.AbstractNode n in ((Norvivex.Creator.Nodes.ESP)node).Doc.Nodes){
							if(n is Delay){
								Delay dl = (Delay)n;
								foreach(string strn in dl.PropertyNames){
									//strn가 아웃풋 앞 부분이면
									if(strn.StartsWith("Output")){
										//다시 연산해여한다.
										dl.AllDelayDataReCalculate();
									}
								}
							}
						}
					}
				}
				#endregion
				return GetTemperature();
			}

			/// <summary>
			/// Same steps as SetTemperatureFahrenheit, except the input is in the display unit and
			/// is converted first. With Celsius shown, 40 becomes 104°F, stays because it is in
			/// range, and 40 is returned.
			/// </summary>
			public double SetTemperature(double dTemperature)
			{
				dTemperature = TemperatureDataToFahrenheit(dTemperature, m_TemperatureType);

				if(dTemperature > m_dMax){
					dTemperature = m_dMax;
				}else if(dTemperature < m_dMin){
					dTemperature = m_dMin;
				}

				if(m_dTemperature != dTemperature){
					IDEForm.SetChangeFlag(true);
				}

				m_dTemperature = dTemperature;

				#region
				AbstractNode [] Nodes = AbstractNode.GetProjectNodes();
				foreach(AbstractNode node in Nodes){
					if(node is Norvivex.Creator.Nodes.ESP){
						foreach(Norvivex.Creator.Nodes.AbstractNode n in ((Norvivex.Creator.Nodes.ESP)node).Doc.Nodes){
							if(n is Delay){
								Delay dl = (Delay)n;
								foreach(string strn in dl.PropertyNames){
									//strn가 아웃풋 앞 부분이면
									if(strn.StartsWith("Output")){
										//다시 연산해여한다.
										dl.AllDelayDataReCalculate();
									}
								}
							}
						}
					}
				}
				#endregion
				return GetTemperature();
			}

			/// <summary>
			/// Converts the stored Fahrenheit value into the display unit. Inc, Dec and
			/// SetTemperature rely on this so they return values in the same unit they accept.
			/// </summary>
			public double GetTemperature()
			{
				double dTemperature = 0;

				switch(m_TemperatureType){
					case DEGREE_TYPE.Fahrenheit:
						dTemperature = m_dTemperature;
						break;
					case DEGREE_TYPE.Celecius:
						dTemperature = FahrenheitToClecius(m_dTemperature);
						break;
				}

				return dTemperature;
			}
			public double GetFahrenheitTemperature()
			{
				return m_dTemperature;
			}
			public double GetCeleciusTemperature()
			{
				return FahrenheitToClecius(m_dTemperature);
			}

			public DEGREE_TYPE GetTemperatureType()
			{
				return m_TemperatureType;
			}
			/// <summary>
			/// The symbols returned here are among the strings SetTemperatureTypeFromString
			/// accepts, so they can be read back.
			/// </summary>
			public string GetTemperatureTypeSymbolString()
			{
				switch(m_TemperatureType){
					case DEGREE_TYPE.Fahrenheit:
						return "°F";
					case DEGREE_TYPE.Celecius:
						return "°C";
				}

				return null;
			}
			public void SetTemperatureType(DEGREE_TYPE TemperatureType)
			{
				m_TemperatureType = TemperatureType;
			}
			/// <summary>
			/// Accepts either the symbol or the enum name, which is what Serialize writes through
			/// the enum's ToString. Any other text leaves the unit unchanged.
			/// </summary>
			public void SetTemperatureTypeFromString(string strTemperatureType)
			{
				switch(strTemperatureType){
					case "°F": 
					case "Fahrenheit":
						m_TemperatureType = DEGREE_TYPE.Fahrenheit;
						break;
					case "°C":
					case "Celecius":
						m_TemperatureType = DEGREE_TYPE.Celecius;
						break;
				}
			}

			public SPEED_TYPE GetSpeedType()
			{
				return m_SpeedType;
			}
			public string GetSpeedTypeSymbolString()
			{
				switch(m_SpeedType){
					case SPEED_TYPE.FeetPerSecond:
						return "f/s";
					case SPEED_TYPE.MeterPerSecond:
						return "m/s";
				}

				return null;
			}
			public void SetSpeedType(SPEED_TYPE SpeedType)
			{
				m_SpeedType = SpeedType;
			}
			/// <summary>
			/// Same rule for speed: the symbol or the enum name is accepted, and anything else is
			/// ignored.
			/// </summary>
			public void SetSpeedTypeFromString(string strSpeedType)
			{
				switch(strSpeedType){
					case "f/s":
					case "FeetPerSecond":
						m_SpeedType = SPEED_TYPE.FeetPerSecond;
						break;
					case "m/s":
					case "MeterPerSecond":
						m_SpeedType = SPEED_TYPE.MeterPerSecond;
						break;
				}
			}
			/// <summary>
			/// Speed is never stored and is always recomputed from the Fahrenheit value: 68°F gives
			/// 343.7 m/s or about 1127.6 ft/s.
			/// </summary>
			public double GetSpeed()
			{
				double dSpeed = 0;

				switch(m_SpeedType){
					case SPEED_TYPE.FeetPerSecond:
						dSpeed = MeterToFeet(FahrenheitToMeterPerSecond(m_dTemperature));
						break;
					case SPEED_TYPE.MeterPerSecond:
						dSpeed = FahrenheitToMeterPerSecond(m_dTemperature);
						break;
				}

				return dSpeed;
			}

			/// <summary>
			/// Clamps the speed to what the temperature range allows and converts it to m/s, then
			/// to Fahrenheit. It converts again to Celsius when that is the display unit, because
			/// SetTemperature expects display units. In ft/s with Celsius shown, 1127.6 ft/s gives
			/// 343.7 m/s, then 68°F and 20°C, and SetTemperature stores 68°F again.
			/// </summary>
			public void SetSpeed(double dSpeedPerSecond)
			{
				if(dSpeedPerSecond > SpeedMax()){
					dSpeedPerSecond = SpeedMax();
				}else if(dSpeedPerSecond < SpeedMin()){
					dSpeedPerSecond = SpeedMin();
				}

				double dFahrenheit = 0;

				switch(m_SpeedType){
					case SPEED_TYPE.FeetPerSecond:
						// Until the conversion below, this variable holds meters per second, not
						// Fahrenheit.
						dFahrenheit = FeetToMeter(dSpeedPerSecond);
						break;
					case SPEED_TYPE.MeterPerSecond:
						dFahrenheit = dSpeedPerSecond;
						break;
				}

				dFahrenheit = MeterPerSecondToFahrenheit(dFahrenheit);


				switch(m_TemperatureType){
					case DEGREE_TYPE.Celecius:
						dFahrenheit = FahrenheitToClecius(dFahrenheit);
						break;
					case DEGREE_TYPE.Fahrenheit:
						break;
				}

				SetTemperature(dFahrenheit);
			}

			/// <summary>
			/// Bounds in the display unit: 0..212 in Fahrenheit, or about -17.8..100 in Celsius.
			/// </summary>
			public double Max()
			{
				
				double dTemperatureMax = 0;
				switch(m_TemperatureType){
					case DEGREE_TYPE.Fahrenheit:
						dTemperatureMax = m_dMax;
						break;
					case DEGREE_TYPE.Celecius:
						dTemperatureMax = FahrenheitToClecius(m_dMax);
						break;
				}
				return dTemperatureMax;
			}

			public double Min()
			{
				double dTemperatureMin = 0;
				switch(m_TemperatureType){
					case DEGREE_TYPE.Fahrenheit:
						dTemperatureMin = m_dMin;
						break;
					case DEGREE_TYPE.Celecius:
						dTemperatureMin = FahrenheitToClecius(m_dMin);
						break;
				}
				return dTemperatureMin;
			}

			/// <summary>
			/// Speed bounds are derived from the Fahrenheit bounds, so they follow the temperature
			/// range: about 320.7..392.5 m/s or 1052..1288 ft/s.
			/// </summary>
			public double SpeedMax()
			{
				double dSpeedMax = 0;

				switch(m_SpeedType){
					case SPEED_TYPE.FeetPerSecond:
						dSpeedMax = MeterToFeet(FahrenheitToMeterPerSecond(m_dMax));
						break;
					case SPEED_TYPE.MeterPerSecond:
						dSpeedMax = FahrenheitToMeterPerSecond(m_dMax);
						break;
				}

				return dSpeedMax;
			}

			public double SpeedMin()
			{
				double dSpeedMin = 0;

				switch(m_SpeedType){
					case SPEED_TYPE.FeetPerSecond:
						dSpeedMin = MeterToFeet(FahrenheitToMeterPerSecond(m_dMin));
						break;
					case SPEED_TYPE.MeterPerSecond:
						dSpeedMin = FahrenheitToMeterPerSecond(m_dMin);
						break;
				}

				return dSpeedMin;
			}
			public double Default()
			{
				double dDefaultTemperature = 0;
				switch(m_TemperatureType){
					case DEGREE_TYPE.Fahrenheit:
						dDefaultTemperature = m_dDefault;
						break;
					case DEGREE_TYPE.Celecius:
						dDefaultTemperature = FahrenheitToClecius(m_dDefault);
						break;
				}
				return dDefaultTemperature;
			}

			public double Step()
			{
				return m_dStep;
			}
			/// <summary>
			/// Adds one step in the display unit and returns the clamped result, so at the maximum,
			/// repeated calls stay at 212°F (100°C).
			/// </summary>
			public double Inc()
			{
				return SetTemperature((GetTemperature() + m_dStep));
			}
			public double Dec()
			{
				return SetTemperature((GetTemperature() - m_dStep));
			}




			/// <summary>
			/// Writes or reads one Temperature element, depending on which side of the serializer
			/// is an XML text object. Values are saved in Fahrenheit, and the two units are saved
			/// as enum names.
			/// </summary>
			public virtual void Serialize(CreatorSerializer Serializer)
			{
				if(Serializer.Writer is XmlTextWriter){
					XmlTextWriter Writer = (XmlTextWriter)Serializer.Writer;
					Writer.WriteStartElement("Temperature");
					{
						Writer.WriteAttributeString("DataValue",		m_dTemperature.ToString());

						Writer.WriteAttributeString("Min",			m_dMin.ToString());
						Writer.WriteAttributeString("Max",			m_dMax.ToString());
						Writer.WriteAttributeString("Step",			m_dStep.ToString());
						Writer.WriteAttributeString("Default",		m_dDefault.ToString());
						Writer.WriteAttributeString("TemperatureType",	m_TemperatureType.ToString());
						Writer.WriteAttributeString("SpeedType",		m_SpeedType.ToString());
					}
					Writer.WriteFullEndElement();
				}else if(Serializer.Reader is XmlTextReader){
					XmlTextReader Reader = (XmlTextReader)Serializer.Reader;

					String strEmpty = "";

					// Range and step are read before DataValue so that the clamp in
					// SetTemperatureFahrenheit uses the loaded bounds and not the defaults.
					// double.Parse throws if an attribute comes back as text that is not a number.
					m_dDefault = double.Parse((string)Serializer.ReadValue(Reader, "Default",	typeof(string), strEmpty));
					m_dMin = double.Parse((string)Serializer.ReadValue(Reader, "Min",			typeof(string), strEmpty));
					m_dMax = double.Parse((string)Serializer.ReadValue(Reader, "Max",				typeof(string), strEmpty));
					m_dStep = double.Parse((string)Serializer.ReadValue(Reader, "Step", 			typeof(string), strEmpty));

					SetTemperatureTypeFromString((string)Serializer.ReadValue(Reader, "TemperatureType",	typeof(string), strEmpty));

					SetSpeedTypeFromString((string)Serializer.ReadValue(Reader, "SpeedType", typeof(string), strEmpty));

					// Loading goes through the setter, so it also sets the change flag when the
					// loaded value differs and triggers the Delay recalculation.
					SetTemperatureFahrenheit(double.Parse((string)Serializer.ReadValue(Reader, "DataValue", typeof(string), strEmpty)));

					if(m_AssignForm != null){
						m_AssignForm.RefreshFromTemperatureData();
					}
				}
			}
		}
		#endregion

		#region Failed AddRemoteEvent class and ArrayList

		/// <summary>
		/// Records a remote-event binding that could not be added. It copies the attach type and
		/// target ID from the model so the target can be looked up again later.
		/// </summary>
		public class FailedAddRemoteEvent
		{
			public AbstractNode	m_TargetNode = null;

			public string m_strBankName = "";
			public string m_strKey = "";

			public string m_strAttachType = "";
			public string m_strTargetID = "";

			public PropertyModel m_PropertyModel = null;

			public FailedAddRemoteEvent()
			{

			}

			/// <summary>
			/// Copies the attach type and target ID at queue time, so TargetModel must be non-null
			/// here.
			/// </summary>
			public void Initialize(string strBankName, string strKey, PropertyModel TargetModel, AbstractNode ANode)
			{
				m_strBankName = strBankName;
				m_strKey = strKey;
				m_PropertyModel = TargetModel;
				m_TargetNode = ANode;

				m_strAttachType = TargetModel.m_strAttachType;
				m_strTargetID = TargetModel.m_strTargetID;
			}

			/// <summary>
			/// Resolves the target again through GetTargetObject and points the model's Node at it
			/// when it is a node. A Preset target is swapped for the project's own preset in slot
			/// Index-1; Index is 1-based, so preset 3 is slot 2. AddRemoteEventHandler runs between
			/// CallFromPresetData(true) and CallFromPresetData(false). The catch also calls false,
			/// so the flag is reset when the replay fails.
			/// </summary>
			public void ReCall()
			{				
				try{
					m_PropertyModel.Target = AppProject.Instance.GetTargetObject(m_strAttachType, m_strTargetID);
					if(m_PropertyModel.Target is AbstractNode){
						m_PropertyModel.Node = (AbstractNode)m_PropertyModel.Target;
					}

					m_TargetNode.CallFromPresetData(true);

					if(m_PropertyModel.Target is Preset){
						m_PropertyModel.Target = AppProject.Instance.Presets[((Preset)m_PropertyModel.Target).Index-1];
					}

					m_TargetNode.AddRemoteEventHandler(m_strBankName, m_strKey, m_PropertyModel, false);
					m_TargetNode.CallFromPresetData(false);
				}catch(Exception){
					m_TargetNode.CallFromPresetData(false);
				}
			}

		}

		/// <summary>
		/// Queue of bindings waiting for a retry. ReCallFailedAddremoteEvent empties it.
		/// </summary>
		public ArrayList m_ArrayFailedAddRemoteEvent = new ArrayList();

		public void PushFailedAddRemoteEvent(string strBankName, string strKey, PropertyModel TargetModel, AbstractNode ANode)
		{
			FailedAddRemoteEvent FailedEvent = new FailedAddRemoteEvent();
			FailedEvent.Initialize(strBankName, strKey, TargetModel, ANode);
			m_ArrayFailedAddRemoteEvent.Add(FailedEvent);
		}

		/// <summary>
		/// Replays every queued binding once, then clears the queue whether each replay succeeded
		/// or not. ReCall catches exceptions from its own try block, so one failure does not stop
		/// the rest.
		/// </summary>
		public void ReCallFailedAddremoteEvent()
		{
			foreach(FailedAddRemoteEvent FailedEvent in m_ArrayFailedAddRemoteEvent){
				FailedEvent.ReCall();
			}
			m_ArrayFailedAddRemoteEvent.Clear();
		}

		#endregion

        #region Version 

		/// <summary>
		/// Holds a version as separate major and minor text, so the number 2.5 and the text 2.500
		/// give the same Version value.
		/// </summary>
		public class ProjectVersionInfo
		{
			/// <summary>
			/// Formats to three decimals first: 2.5 becomes "2.500", which splits into major 2 and
			/// minor 500, and Version reads back 2.5.
			/// </summary>
			public ProjectVersionInfo(double version) : this(version.ToString("0.000"))
			{
			}

			string major = "0"; //major.minor
			string minor = "000";

			/// <summary>
			/// Null, "1.0" and "1.00" keep the defaults and read as 0.0, and so does text without a
			/// dot. Only the first two dot-separated parts count, so "3.2.1" gives 3.2. A double
			/// 1.0 arrives as "1.000", which is not in that list and reads as 1.0.
			/// </summary>
			public ProjectVersionInfo(string version)
			{
				if(version == null || version == "1.0" || version == "1.00"){
					return;// 1.0 is not correct version
				}

				string [] words = version.Split(".".ToCharArray());
				if(words.Length < 2){
					return;
				}
				
				try{
					 major = words[0];
					 minor = words[1];
				}catch{
					 major = "0";
					 minor = "000";
				}
			}

			/// <summary>
			/// Rebuilds the number from the parts on each read and returns 0.0 if the joined text
			/// does not parse, for example a major of "v2".
			/// </summary>
			public double Version
			{
				get
				{
					try{
						string v = major + "." + minor;
						return double.Parse(v);
					}catch{
						return 0.0;
					}
				}
			}

			/// <summary>
			/// Always prints three decimals, so 2.5 becomes 2.500. The registry key path is built
			/// from this text.
			/// </summary>
			public override string ToString()
			{
				return Version.ToString("0.000");
			}
		}

		#endregion

		#region AppProject

		/// <summary>
		/// Creates the project on first read. The setter replaces the whole project, and after it
		/// is set to null the next read builds a fresh one.
		/// </summary>
		public static AppProject Instance
		{
			get { 
				if( instance == null ) {
					instance = new AppProject();
                }
				return instance; 
			}
			set { instance = value; }
		}

		private static AppProject instance = null;

		private AppProject()
		{
			InitializeProjectPreset();
		}

		/// <summary>
		/// When set, GetTargetObject searches only this document's nodes instead of the whole
		/// project.
		/// </summary>
		public GraphDoc m_CurrentGraphDoc = null;

		/// <summary>
		/// Returns the shared TemperatureData object itself, so changes made through it act on the
		/// project's setting.
		/// </summary>
		public TemperatureData GetTemperature()
		{
			return m_TemperatureData;
		}

		public TemperatureData m_TemperatureData = new TemperatureData();

		public void InitializeTemperatureDataToDefault()
		{
			m_TemperatureData.InitializeDataToDefault();
		}

		/// <summary>
		/// Packs a target into one int. A node inside an ESP gives the ESP's PartID times 10000
		/// plus its own PartID, so ESP 3 and node 12 give 30012. Other kinds add a fixed base to
		/// their PartID or their position in the matching list. Parameter sets, presets, groups and
		/// timers must be exactly that type, customs may be any subclass, and anything else gives
		/// -1.
		/// </summary>
		public int GetRefarenceID(object target)
		{
			if(target is AbstractNode){
				AbstractNode node = (AbstractNode)target;
				if(node.ParentESP != null){
					return node.ParentESP.PartID * 10000 + node.PartID;
				}
				return 0x20000000 + node.PartID;
			}

			if(target.GetType() == typeof(ParameterSet)){
				return 0x30000000 + PSETS[(ParameterSet)target];
			}
			if(target.GetType() == typeof(Preset)){
				return 0x40000000 + presets.IndexOf(target);
			}
			if(target.GetType() == typeof(Group)){
				return 0x50000000 + GROUPS[(Group)target];
			}
			if(target.GetType() == typeof(Timer)){
				return 0x60000000 + TIMERS[(Timer)target];
			}
			if(target is Custom){
				return 0x70000000 + _customs.IndexOf(target);
			}

			return -1;
		}

		#region Bottle class and ArrayList

		/// <summary>
		/// Collects StorageBottle snapshots of nodes and links in the order they are added. IsEqual
		/// compares two collections position by position.
		/// </summary>
		public class StoreHouse
		{			
			/// <summary>
			/// Snapshot of one node, link or preset: its type, part ID, parent ESP part ID (-1 when
			/// there is none), location, text and properties. Properties are kept as two parallel
			/// lists, where the name at position i belongs to the data at position i. Because
			/// Initialize recurses, an ESP's bottle also holds bottles for the objects in its
			/// drawing.
			/// </summary>
			public class StorageBottle
			{
				private System.Type	m_DataType;
				private int m_iPartsID;
				private int m_iParentPartsID;
				private System.Drawing.PointF m_Location;

				private ArrayList m_ArrayPropertyData;	//각각의 텍스트 프로퍼티 데이타. 예를들면 mute on off ...
				private ArrayList m_ArrayPropertyName;	//각각의 텍스트 프로퍼티 데이타. 예를들면 mute on off ...
				private ArrayList m_ArrayInnerBottle;

				private string m_strText;
				private int m_iTypeNumber;
				private int m_iSameTypeIndex;

				bool m_mainESP;
				/// <summary>
				/// When set, CopyStoragePropertyToObject skips re-applying port mute flags after a
				/// restore.
				/// </summary>
				bool m_bLockPortUpdate;

				public StorageBottle()
				{
					m_strText = null;
					m_bLockPortUpdate = false;
					m_iSameTypeIndex = 0;
				}

				/// <summary>
				/// Captures a node and creates the lists, so a bottle needs one of the Initialize
				/// calls before any other method can use them. Values are read through the node's
				/// indexer, so each stored value is whatever that indexer returns at this moment.
				/// </summary>
				public void Initialize(AbstractNode TargetNode)
				{
					m_ArrayPropertyData = new ArrayList();
					m_ArrayPropertyName = new ArrayList();
					m_ArrayInnerBottle = new ArrayList();

					m_iPartsID = TargetNode.PartID;
					m_DataType = TargetNode.GetType();
					m_iTypeNumber = TargetNode.TypeNumber;
					m_Location = TargetNode.Location;
					m_strText = TargetNode.Text;

					CopyProperty_DataToArray(TargetNode, ref m_ArrayPropertyData, ref m_ArrayPropertyName);

					if(TargetNode.ParentESP != null){
						m_iParentPartsID = TargetNode.ParentESP.PartID;
					}else{
						m_iParentPartsID = -1;
					}

					// An ESP also keeps one bottle for each node and link of its own drawing.
					if(TargetNode is ESP){
						m_mainESP = ((ESP)TargetNode).IsMainESP;
						if(((ESP)TargetNode).Doc != null){
							foreach(GoObject InnerObject in ((ESP)TargetNode).Doc){
								StorageBottle InnerBottle = new StorageBottle();
								if(InnerObject is AbstractNode){
									InnerBottle.Initialize((AbstractNode)InnerObject);
									m_ArrayInnerBottle.Add(InnerBottle);
								}else if(InnerObject is GraphLink){
									InnerBottle.Initialize((GraphLink)InnerObject);
									m_ArrayInnerBottle.Add(InnerBottle);
								}
							}
						}
					}
				}

				/// <summary>
				/// Captures a link. A link has no location or text and gets type number 0; its five
				/// connection values are laid out by CopyProperty_DataToArray under fixed names.
				/// </summary>
				public void Initialize(GraphLink TargetLink)
				{
					m_ArrayPropertyData = new ArrayList();
					m_ArrayPropertyName = new ArrayList();
					m_ArrayInnerBottle = new ArrayList();
					m_iPartsID = -1;
					m_DataType = null;

					m_iPartsID = TargetLink.PartID;
					m_DataType = TargetLink.GetType();
					m_iTypeNumber = 0;

					CopyProperty_DataToArray(TargetLink, ref m_ArrayPropertyData, ref m_ArrayPropertyName);

					if(TargetLink.ParentESP != null){
						m_iParentPartsID = TargetLink.ParentESP.PartID;
					}else{
						m_iParentPartsID = -1;
					}
				}

				/// <summary>
				/// A preset bottle records only its type and Index, which IsMatch uses as the ID.
				/// The property lists stay empty.
				/// </summary>
				public void Initialize(Preset TargetPreset)
				{
					m_ArrayPropertyData = new ArrayList();
					m_ArrayPropertyName = new ArrayList();
					m_ArrayInnerBottle = new ArrayList();
					m_iPartsID = -1;
					m_DataType = null;
					m_iTypeNumber = 0;

					m_DataType = TargetPreset.GetType();
					m_iPartsID = TargetPreset.Index;
				}

				public void LockPortUpdate()
				{
					m_bLockPortUpdate = true;
				}

				public void UnLockPortUpdate()
				{
					m_bLockPortUpdate = false;
				}

				public bool IsLockPortUpdate()
				{
					return m_bLockPortUpdate;
				}



				/// <summary>
				/// Restores everything a bottle holds into an object of exactly the same type, and
				/// leaves any other type alone. For an ESP, CopyStoragePropertyToObject first walks
				/// the drawing once. The loop below then pairs each inner object with at most one
				/// unused inner bottle (nodes by PartID, links by IsMatch) and restores it fully.
				/// Objects without a bottle report their PartID in ArrayUnUseObjectPartsID, and
				/// bottles never paired report theirs in ArrayUnUseBottlePartsID.
				/// </summary>
				public void CopyStorageAllDataToObject(object TargetObject, ref ArrayList ArrayUnUseObjectPartsID, ref ArrayList ArrayUnUseBottlePartsID)
				{
					if(m_DataType != TargetObject.GetType()){
						return;
					}

					if(TargetObject is ESP){

						CopyStoragePropertyToObject(TargetObject, ref ArrayUnUseObjectPartsID, ref ArrayUnUseBottlePartsID);
						((ESP)TargetObject).Location = new PointF(m_Location.X, m_Location.Y);

							((ESP)TargetObject).Text = m_strText;

						((ESP)TargetObject).IsMainESP = m_mainESP;

						int iCount;

						// Positions of inner bottles not yet paired. A position is removed once
						// used, so one bottle is never applied to two objects.
						ArrayList ArrayIndex = new ArrayList();

						for(iCount = 0;iCount < m_ArrayInnerBottle.Count;iCount++){
							ArrayIndex.Add(iCount);
						}


						bool bSearched;
						foreach(object TempObject in ((ESP)TargetObject).Doc){							
							bSearched = false;

							if(TempObject is AbstractNode){

								AbstractNode ANode = (AbstractNode)TempObject;

								
								foreach(int index in ArrayIndex){
									if(ANode.PartID == ((StorageBottle)m_ArrayInnerBottle[index]).GetPartsID()){
										
										((StorageBottle)m_ArrayInnerBottle[index]).CopyStorageAllDataToObject(ANode, ref ArrayUnUseObjectPartsID, ref ArrayUnUseBottlePartsID);
										// The break right after Remove is needed, because
										// continuing a foreach over an ArrayList after changing it
										// would throw.
										ArrayIndex.Remove(index);
										bSearched = true;
										break;
									}
								}

								if(bSearched == false){
									if(ArrayUnUseObjectPartsID != null){
										ArrayUnUseObjectPartsID.Add(ANode.PartID);
									}
								}								

}else if(TempObject is GraphLink){

GraphLink Link = (GraphLink)TempObject;

foreach(int index in ArrayIndex){
	if(((StorageBottle)m_ArrayInnerBottle[index]).IsMatch(Link)){
										
		((StorageBottle)m_ArrayInnerBottle[index]).CopyStorageAllDataToObject(Link, ref ArrayUnUseObjectPartsID, ref ArrayUnUseBottlePartsID);
		ArrayIndex.Remove(index);
		bSearched = true;
		break;
	}
}

if(bSearched == false){
	if(ArrayUnUseObjectPartsID != null){
		ArrayUnUseObjectPartsID.Add(Link.PartID);
	}
}
							}
							
						}
						
						// The positions still left belong to bottles that had no matching object
						// in the drawing.
						foreach(int index in ArrayIndex){
							if(ArrayUnUseBottlePartsID != null){
								ArrayUnUseBottlePartsID.Add(((StorageBottle)m_ArrayInnerBottle[index]).GetPartsID());
							}
						}
						
					}else{
						CopyStoragePropertyToObject(TargetObject, ref ArrayUnUseObjectPartsID, ref ArrayUnUseBottlePartsID);
						
						// Non-ESP nodes and links take the bottle's PartID, so the restored object
						// carries the recorded ID.
						if(TargetObject is AbstractNode){
							((AbstractNode)TargetObject).Location = new PointF(m_Location.X, m_Location.Y);
							((AbstractNode)TargetObject).Text = m_strText;
							((AbstractNode)TargetObject).PartID = GetPartsID();
						}else if(TargetObject is GraphLink){
							((GraphLink)TargetObject).PartID = GetPartsID();
						}
					}

					// The property pass and this pass can report the same ID, so duplicates are
					// dropped here.
					UniqueArray(ref ArrayUnUseObjectPartsID);
					UniqueArray(ref ArrayUnUseBottlePartsID);
				}

				/// <summary>
				/// Keeps the first occurrence of each value in the original order, so 4,7,4,9
				/// becomes 4,7,9. The passed list is emptied and the caller's variable is pointed
				/// at a new list, so any other holder of the old list sees it empty.
				/// </summary>
				public void UniqueArray(ref ArrayList ArrayTarget)
				{
					ArrayList ArrayUniqued = new ArrayList();
					foreach(object TempObject in ArrayTarget){
						if(ArrayUniqued.Contains(TempObject) == false){
							ArrayUniqued.Add(TempObject);
						}
					}


					ArrayTarget.Clear();
					ArrayTarget = ArrayUniqued;
				}

				/// <summary>
				/// Restores the properties and then the port mute state. For an ESP, inner objects
				/// are paired with bottles by IsMatch (type and PartID) and restored recursively,
				/// and unpaired IDs are reported as in CopyStorageAllDataToObject. The ESP's own
				/// properties are not written, because CopyProperty_ArrayToObject returns early for
				/// ESPs.
				/// </summary>
				public void CopyStoragePropertyToObject(object TargetObject, ref ArrayList ArrayUnUseObjectPartsID, ref ArrayList ArrayUnUseBottlePartsID)
				{
					if(m_DataType != TargetObject.GetType()){
						return;
					}

					if(TargetObject is ESP){
						ArrayList ArrayIndex = new ArrayList();
						int iCount;
						for(iCount = 0;iCount < m_ArrayInnerBottle.Count;iCount++){
							ArrayIndex.Add(iCount);
						}


						bool bSearched;
						foreach(object TempObject in ((ESP)TargetObject).Doc){							
							bSearched = false;

							if(TempObject is AbstractNode){

								AbstractNode ANode = (AbstractNode)TempObject;

								
								foreach(int index in ArrayIndex){
									if(((StorageBottle)m_ArrayInnerBottle[index]).IsMatch(ANode)){
										
										((StorageBottle)m_ArrayInnerBottle[index]).CopyStoragePropertyToObject(ANode, ref ArrayUnUseObjectPartsID, ref ArrayUnUseBottlePartsID);
										ArrayIndex.Remove(index);
										bSearched = true;
										break;
									}
								}

								if(bSearched == false){
									if(ArrayUnUseObjectPartsID != null){
										ArrayUnUseObjectPartsID.Add(ANode.PartID);
									}
								}								

}else if(TempObject is GraphLink){

GraphLink Link = (GraphLink)TempObject;

foreach(int index in ArrayIndex){
if(((StorageBottle)m_ArrayInnerBottle[index]).IsMatch(Link)){
										
	((StorageBottle)m_ArrayInnerBottle[index]).CopyStoragePropertyToObject(Link, ref ArrayUnUseObjectPartsID, ref ArrayUnUseBottlePartsID);
	ArrayIndex.Remove(index);
	bSearched = true;
	break;
}
}

if(bSearched == false){
	if(ArrayUnUseObjectPartsID != null){
		ArrayUnUseObjectPartsID.Add(Link.PartID);
	}
}
							}
						}

						foreach(int index in ArrayIndex){
							if(ArrayUnUseBottlePartsID != null){
								ArrayUnUseBottlePartsID.Add(((StorageBottle)m_ArrayInnerBottle[index]).GetPartsID());
							}
						}						
					}


					// The property writes happen while port mute changes are locked on the node.
					// The flags are then set again in one pass below.
					if(TargetObject is AbstractNode){
						AbstractNode ANode = (AbstractNode)TargetObject;
						ANode.LockPortMuteChange();//포트 사운드변경을 막는다.

						CopyProperty_ArrayToObject(ref m_ArrayPropertyData, ref m_ArrayPropertyName, TargetObject);//그 툴을 오브젝트들에 대입한다.				

						ANode.UnLockPortMuteChange();//포트 사운드변경을 풀어준다.
						UniqueArray(ref ArrayUnUseObjectPartsID);
						UniqueArray(ref ArrayUnUseBottlePartsID);

					}else{
						CopyProperty_ArrayToObject(ref m_ArrayPropertyData, ref m_ArrayPropertyName, TargetObject);
						UniqueArray(ref ArrayUnUseObjectPartsID);
						UniqueArray(ref ArrayUnUseBottlePartsID);
					}


					if(TargetObject is AbstractNode){
						AbstractNode ANode = (AbstractNode)TargetObject;

						// Unless this bottle is locked, each left port (PortCount[0]) and right
						// port (PortCount[1]) of a non-ESP node gets its mute flag set again. The
						// flag comes from the node's current mute and polarity total, now that all
						// properties are in place.
						if(IsLockPortUpdate() == false){
							if((ANode is ESP) == false){


								int n;								

								for(n = 0;n < ANode.PortCount[0];n++){
									NodePort Port = ANode.GetLeftPort(n);

									ANode.SetPortMuteFlag(Port, ANode.GetPortMute(Port), ANode.GetThisPolarityTotal(Port));
								}

								for(n = 0;n < ANode.PortCount[1];n++){
									NodePort Port = ANode.GetRightPort(n);

									ANode.SetPortMuteFlag(Port, ANode.GetPortMute(Port), ANode.GetThisPolarityTotal(Port));
								}
							}

						}
					}

				}

				#region Destination Data
				/// <summary>
				/// Linear lookup by name in the parallel lists, where the first match wins. A
				/// missing name gives null, so null can also mean the stored value itself was null.
				/// </summary>
				public object GetArrayData(string strKey)
				{
					int iCount;
					object TargetObject = null;
					iCount = 0;
					foreach(string strProperty in m_ArrayPropertyName){
						if(strProperty == strKey){
							TargetObject = m_ArrayPropertyData[iCount];
							break;
						}else{
							iCount++;
						}
					}

					return TargetObject;

				}
				/// <summary>
				/// Overwrites the value at the first matching name. A missing name is ignored and
				/// not added.
				/// </summary>
				public void SetArrayData(string strKey, object Data)
				{
					int iCount;
					iCount = 0;
					foreach(string strProperty in m_ArrayPropertyName){
						if(strProperty == strKey){
							m_ArrayPropertyData[iCount] = Data;
							break;
						}else{
							iCount++;
						}
					}
				}
				#endregion

				#region Data processing functions
				/// <summary>
				/// Clears both lists and refills them. For a node, each name from PropertyNames is
				/// paired with its current value. For a link, five values go in under the names
				/// Owner, FromNode, FromPort, ToNode and ToPort. They are written straight into the
				/// bottle's own lists, which are the same lists both Initialize callers pass in.
				/// </summary>
				private void CopyProperty_DataToArray(object Object_Sos, ref ArrayList ArrayPropertyData_Dis, ref ArrayList ArrayPropertyName_Dis)
				{
					ArrayPropertyName_Dis.Clear();
					ArrayPropertyData_Dis.Clear();

					if(Object_Sos is AbstractNode){

						AbstractNode ANode = (AbstractNode)Object_Sos;

						foreach(string PropertyName in ANode.PropertyNames){
							ArrayPropertyName_Dis.Add(PropertyName);
							ArrayPropertyData_Dis.Add(ANode[PropertyName]);
						}
						
					}else if(Object_Sos is GraphLink){
						GraphLink Link = (GraphLink)Object_Sos;



						m_ArrayPropertyName.Add("Owner");
						m_ArrayPropertyName.Add("FromNode");
						m_ArrayPropertyName.Add("FromPort");
						m_ArrayPropertyName.Add("ToNode");
						m_ArrayPropertyName.Add("ToPort");




						// Owner is the PartID of the ESP that holds the from node, else of the to
						// node's ESP. It is -1 when that end has no parent ESP or when the link
						// has no ends.
						if(Link.FromNode != null){
							if(((AbstractNode)Link.FromNode).ParentESP != null){
								m_ArrayPropertyData.Add(((AbstractNode)Link.FromNode).ParentESP.PartID);
							}else{
								m_ArrayPropertyData.Add(-1);//직접선 그었을경우 되겠지 
							}
						}else if(Link.ToNode != null){
							if(((AbstractNode)Link.ToNode).ParentESP != null){
								m_ArrayPropertyData.Add(((AbstractNode)Link.ToNode).ParentESP.PartID);
							}else{
								m_ArrayPropertyData.Add(-1);//직접선 그었을경우 되겠지 
							}

						}else{
							m_ArrayPropertyData.Add(-1);
						}
						
						if(Link.FromNode != null){
							m_ArrayPropertyData.Add(((AbstractNode)Link.FromNode).PartID);

							int iIndex;
							// Each port position fits in one int: a left port stores its index,
							// and a right port stores its index plus 65536, so right port 2 is
							// stored as 65538. A missing end stores -1 for both its node and its
							// port.
							iIndex = ((AbstractNode)Link.FromNode).SearchIndexInLeftPort((NodePort)Link.FromPort);
							if(iIndex < 0){
								iIndex = ((AbstractNode)Link.FromNode).SearchIndexInRightPort((NodePort)Link.FromPort);
								iIndex += 65536;
							}

							m_ArrayPropertyData.Add(iIndex);
						}else{
							m_ArrayPropertyData.Add(-1);
							m_ArrayPropertyData.Add(-1);
						}

						if(Link.ToNode != null){
							m_ArrayPropertyData.Add(((AbstractNode)Link.ToNode).PartID);

							int iIndex;
							iIndex = ((AbstractNode)Link.ToNode).SearchIndexInLeftPort((NodePort)Link.ToPort);
							if(iIndex < 0){
								iIndex = ((AbstractNode)Link.ToNode).SearchIndexInRightPort((NodePort)Link.ToPort);
								iIndex += 65536;
							}
							m_ArrayPropertyData.Add(iIndex);
						}else{
							m_ArrayPropertyData.Add(-1);
							m_ArrayPropertyData.Add(-1);
						}
					}
				}

				/// <summary>
				/// Writes stored values back through the node's indexer, but only for names the
				/// node still has, matched by position in the parallel lists. ESPs are skipped. For
				/// a link, both end nodes are looked up again by part ID, and the connection is
				/// rebuilt from the stored port positions.
				/// </summary>
				private void CopyProperty_ArrayToObject(ref ArrayList ArrayPropertyData_Sos, ref ArrayList ArrayPropertyName_Sos, object Object_Dis)
				{
				    if(Object_Dis is ESP){
				        return;
				    }

					if(Object_Dis is AbstractNode){
						AbstractNode ANode = (AbstractNode)Object_Dis;

						int iCount = 0;

						// For an RCMixer, values whose names end in "Select Local" are held back
						// and applied after all others. They are then mirrored into the mixer's
						// form when it is open, which needs those values to be bools.
						if(ANode is RCMixer == true){
							ArrayList ArrayBuff = new ArrayList();
							foreach(string strSos in ArrayPropertyName_Sos){
								foreach(string strDis in ANode.PropertyNames){
									if(strSos == strDis){
										if(strSos.EndsWith("Select Local") == true){
											ArrayList ArrayProperty = new ArrayList();
											ArrayProperty.Add(strSos);
											ArrayProperty.Add(ArrayPropertyData_Sos[iCount]);
											ArrayBuff.Add(ArrayProperty);
										}else{
											ANode[strSos] = ArrayPropertyData_Sos[iCount];
										}
									}
								}
								// iCount advances once per source name, so it stays aligned with
								// the data list even when the node lacks that name.
								iCount++;
							}


							iCount = 0;
							foreach(ArrayList ArrayProperty in ArrayBuff){
									ANode[(string)ArrayProperty[0]] = ArrayProperty[1];
								if(ANode.absForm != null && ANode.absForm.Visible == true){
									((RCMixerForm)ANode.absForm).SetCheckFromOutSide((string)ArrayProperty[0], (bool)ArrayProperty[1]);
								}
								iCount++;
							}
						}else{
							foreach(string strSos in ArrayPropertyName_Sos){
								foreach(string strDis in ANode.PropertyNames){
									if(strSos == strDis){
										ANode[strSos] = ArrayPropertyData_Sos[iCount];
									}
								}
								iCount++;
							}
						}

					}else if(Object_Dis is GraphLink){

						AbstractNode FromNode;
						AbstractNode ToNode;
						
						// Owner -1 means neither end was inside an ESP, so both ends are looked up
						// with the ESPNode search among top-level nodes. Otherwise each end is
						// tried first with the Node search, which looks inside ESP drawings, and
						// then with ESPNode.
						if((int)m_ArrayPropertyData[0] == -1){//esp가 이거 자체가 esp다.
							FromNode = (AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", m_ArrayPropertyData[1].ToString());
							ToNode = (AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", m_ArrayPropertyData[3].ToString());

						}else{
							FromNode = (AbstractNode)AppProject.Instance.GetTargetObject("Node", m_ArrayPropertyData[1].ToString());
							if(FromNode == null){
								FromNode = (AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", m_ArrayPropertyData[1].ToString());
							}
							ToNode = (AbstractNode)AppProject.Instance.GetTargetObject("Node", m_ArrayPropertyData[3].ToString());
							if(ToNode == null){
								ToNode = (AbstractNode)AppProject.Instance.GetTargetObject("ESPNode", m_ArrayPropertyData[3].ToString());
							}
						}

						NodePort FromPort;
						NodePort ToPort;

						// A link between an ESP and a Technic always uses the ESP's TopPort and
						// the Technic's BottomPort, in either direction. The stored port positions
						// are ignored.
						if(FromNode is ESP && ToNode is Technic){
							FromPort = ((ESP)FromNode).TopPort;
							ToPort = ((Technic)ToNode).BottomPort;
						}else if(FromNode is Technic && ToNode is ESP){
							FromPort = ((Technic)FromNode).BottomPort;
							ToPort = ((ESP)ToNode).TopPort;
						}else{
							if(FromNode != null){
								// Decodes the stored port position: 65538 means right port 2, and
								// 3 means left port 3. A node that cannot be found leaves that end
								// null.
								if((int)m_ArrayPropertyData[2] >= 65536){
									FromPort = FromNode.GetRightPort((int)m_ArrayPropertyData[2]-65536);
								}else{
									FromPort = FromNode.GetLeftPort((int)m_ArrayPropertyData[2]);
								}
							}else{
								FromPort = null;
							}


							if(ToNode != null){
								if((int)m_ArrayPropertyData[4] >= 65536){
									ToPort   = ToNode.GetRightPort((int)m_ArrayPropertyData[4]-65536);
								}else{
									ToPort   = ToNode.GetLeftPort((int)m_ArrayPropertyData[4]);
								}
							}else{
								ToPort = null;
							}
						}

						((GraphLink)Object_Dis).SetConnection(FromPort, ToPort);
					}
					

				}

				#endregion

				#region Compare Functions
				/// <summary>
				/// Compares element by element at the same positions. Strings compare by text. A
				/// double is also accepted against a value whose text parses to the same double.
				/// Ints compare by value, and nested bottles compare through IsEqual. Anything else
				/// compares with object.Equals.
				/// </summary>
				public bool CompArrayToArray(ref ArrayList ArrayA, ref ArrayList ArrayB)
				{
					// Only the type of ArrayA's element picks the branch. A boxed int cannot be
					// unboxed as double, so 3.0 against an int 3 lands in the catch and compares
					// through text: "3" parses to 3.0, and the two are equal.
					if(ArrayA.Count != ArrayB.Count){
						return false;
					}

					for(int iCount = 0;iCount < ArrayA.Count;iCount++){
						if(ArrayA[iCount] is string){
							if(ArrayA[iCount].ToString() != ArrayB[iCount].ToString()){
								return false;
							}
						}else if(ArrayA[iCount] is double){
							try{
								if((double)ArrayA[iCount] != (double)ArrayB[iCount]){
									return false;
								}
							}catch(Exception){
								try{
									if((double)ArrayA[iCount] != double.Parse(ArrayB[iCount].ToString())){
										return false;
									}
								}catch(Exception){
									return false;
								}
							}
						}else if(ArrayA[iCount] is int  &&  ArrayB[iCount] is int){
							if((int)ArrayA[iCount] != (int)ArrayB[iCount]){
								return false;
							}
						}else if(ArrayA[iCount] is StorageBottle  &&  ArrayB[iCount] is StorageBottle){
							if(((StorageBottle)ArrayA[iCount]).IsEqual((StorageBottle)ArrayB[iCount]) == false){
								return false;
							}
						}else{
							if(object.Equals(ArrayA[iCount], ArrayB[iCount]) == false){
								return false;
							}
						}
					}
					return true;

				}

				/// <summary>
				/// Equal means the same type, PartID and location, the same names and values in the
				/// same order, and equal inner bottles in the same order. Text, type number and
				/// parent ID are not compared.
				/// </summary>
				public bool IsEqual(StorageBottle TargetBottle)
				{
					if(m_DataType != TargetBottle.GetDataType()){
						return false;
					}

					if(m_iPartsID != TargetBottle.GetPartsID()){
						return false;
					}

					if(m_Location != TargetBottle.GetLocation()){
						return false;
					}

					ArrayList ArrayPropertyName = TargetBottle.GetArray_PropertyName();
					if(CompArrayToArray(ref m_ArrayPropertyName, ref ArrayPropertyName) == false){
						return false;
					}

					ArrayList ArrayPropertyData = TargetBottle.GetArray_PropertyData();
					if(CompArrayToArray(ref m_ArrayPropertyData, ref ArrayPropertyData) == false){
						return false;
					}

					ArrayList ArrayInnerBottle = TargetBottle.GetArray_InnerBottle();
					if(CompArrayToArray(ref m_ArrayInnerBottle, ref ArrayInnerBottle) == false){
						return false;
					}

					return true;
				}

				/// <summary>
				/// Matches on the exact type plus the ID: PartID for nodes and links, Index for
				/// presets. A subclass instance never matches a bottle of its base type.
				/// </summary>
				public bool IsMatch(object TargetObject)
				{
					bool bRet = false;

					if(GetDataType() == TargetObject.GetType()){

						if(TargetObject is AbstractNode){
							bRet = GetPartsID() == ((AbstractNode)TargetObject).PartID;
						}else if(TargetObject is GraphLink){
							bRet = GetPartsID() == ((GraphLink)TargetObject).PartID;
						}else if(TargetObject is Preset){
							bRet = GetPartsID() == ((Preset)TargetObject).Index;
						}
					}

					return bRet;
				}

				/// <summary>
				/// Compares inner bottles by PartID only. Each target inner bottle is paired with
				/// the first of this bottle's inner bottles that has the same ID, or else goes to
				/// OnlyTargetBottle. This bottle's inner bottles that are never paired go to
				/// OnlyThisBottle. If this bottle holds IDs 1,2,3 and the target holds 2,4, the
				/// result is OnlyTarget {4}, OnlyThis {1,3}, and true. Both output lists are
				/// appended to, not cleared.
				/// </summary>
				public bool DifferentInnerBottle(ref StorageBottle TargetBottle, ref ArrayList OnlyThisBottle, ref ArrayList OnlyTargetBottle)
				{
					ArrayList ArrayInnerBottle;
					ArrayList ArrayCheckedIndex = new ArrayList();
					ArrayInnerBottle = TargetBottle.GetArray_InnerBottle();
					int iCount;
					bool bSearched;
					
					foreach(StorageBottle TargetInnerBottle in ArrayInnerBottle){

						bSearched = false;
						iCount = 0;

						foreach(StorageBottle ThisInnerBottle in m_ArrayInnerBottle){
							if(ThisInnerBottle.GetPartsID() == TargetInnerBottle.GetPartsID()){
								bSearched = true;
								ArrayCheckedIndex.Add(iCount);
								break;
							}
							iCount++;
						}

						if(bSearched == false){
							OnlyTargetBottle.Add(TargetInnerBottle);
						}
					}

					iCount = 0;
					for(;iCount < m_ArrayInnerBottle.Count;iCount++){

						bSearched = false;

						foreach(int iIndex in ArrayCheckedIndex){
							if(iIndex == iCount){
								bSearched = true;
								// Breaking right after Remove keeps the enumeration of
								// ArrayCheckedIndex valid.
								ArrayCheckedIndex.Remove(iIndex);
								break;
							}
						}

						if(bSearched == false){
							OnlyThisBottle.Add(m_ArrayInnerBottle[iCount]);
						}
					}

					return OnlyThisBottle.Count + OnlyTargetBottle.Count > 0;
				}
				#endregion

				#region Member variable access functions
				public ArrayList GetArray_PropertyData(){ return m_ArrayPropertyData; }
				public ArrayList GetArray_PropertyName(){ return m_ArrayPropertyName; }
				public ArrayList GetArray_InnerBottle(){ return m_ArrayInnerBottle; }

				public System.Type GetDataType(){ return m_DataType; }
				public int GetTypeNumber(){ return m_iTypeNumber; }
				public int GetPartsID(){ return m_iPartsID; }
				public int GetParentPartsID(){ return m_iParentPartsID; }
				public int GetSameTypeIndex(){ return m_iSameTypeIndex; }

				public PointF GetLocation(){ return m_Location;}
				#endregion
			}

			private ArrayList m_ArrayBottle;

			public StoreHouse()
			{
				m_ArrayBottle = new ArrayList();
			}

			public ArrayList GetArrayBottle()
			{
				return m_ArrayBottle;
			}

			public int GetCount()
			{
				return m_ArrayBottle.Count;
			}

			/// <summary>
			/// Requires the same count and each pair equal by position, so the same bottles in
			/// another order compare unequal.
			/// </summary>
			public bool IsEqual(ref AppProject.StoreHouse TargetStoreHouse)
			{
				if(m_ArrayBottle.Count != TargetStoreHouse.GetCount()){
					return false;
				}

				for(int nCount = 0;nCount < m_ArrayBottle.Count;nCount++){
					if(((StorageBottle)m_ArrayBottle[nCount]).IsEqual((StorageBottle)TargetStoreHouse.GetArrayBottle()[nCount]) == false){
						return false;
					}
				}

				return true;
			}
			
			public void Add_Node(AbstractNode ANode)
			{
				StorageBottle Bottle = new StorageBottle();
				Bottle.Initialize(ANode);
				m_ArrayBottle.Add(Bottle);
			}
			
			public void Add_Link(GraphLink Link)
			{
				StorageBottle Bottle = new StorageBottle();
				Bottle.Initialize(Link);
				m_ArrayBottle.Add(Bottle);
			}
			
			/// <summary>
			/// Only nodes and links are stored; any other object is ignored.
			/// </summary>
			public void Add(object TargetObject)
			{
				if(TargetObject is AbstractNode){
					Add_Node((AbstractNode)TargetObject);
					return;
				}else if(TargetObject is GraphLink){
					Add_Link((GraphLink)TargetObject);
					return;
				}
			}
			
		}
		#endregion		
				
		#endregion

		#region IO properties of project

		private ProjectVersionInfo loadedFileVersion = null;
        private ProjectVersionInfo projectVersion = null;
        private string guid = "";
        private bool isModified = false;

        public ProjectVersionInfo LoadedFileVersion
        {
            get { return loadedFileVersion; }
            set { loadedFileVersion = value; }
        }

        /// <summary>
        /// Built from the configured version the first time it is read and then cached. It is kept
        /// apart from LoadedFileVersion.
        /// </summary>
        public ProjectVersionInfo ProjectVersion
        {
            get
            {
                if (projectVersion == null)
                {
                    double currentVersion = Configuration.Instance.ProjectViersion;
                    projectVersion = new ProjectVersionInfo(currentVersion);
                }
                return projectVersion;
            }
        }

        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }
	
		/// <summary>
		/// Replaces GUID with a fresh random value in the standard hyphenated text form.
		/// </summary>
		public void makeGuid()
		{
            Guid my_guid = System.Guid.NewGuid();
            this.guid = my_guid.ToString();
		}

		/// <summary>
		/// True when the main project drawing or any ESP's drawing is modified. The result is also
		/// kept in isModified.
		/// </summary>
		public bool IsModified{
			get{
				GraphDoc main = IDEForm.App.ProjectPanel.Doc;
				isModified = main.IsModified;
				foreach (GoObject obj in main.Nodes){
					if((obj is ESP) && ((ESP)obj).Doc.IsModified){
						isModified = true;
						break;
					}
				}
				return isModified;
			}
			// Only a change from modified to unmodified does anything; setting true has no effect.
			// IsModified is cleared on the main document and on each modified ESP document while
			// SkipsUndoManager is set, so clearing the flag is not recorded as an undoable change.
			// Each document's previous SkipsUndoManager is then put back.
			set{
				GraphDoc main = IDEForm.App.ProjectPanel.Doc;
				bool bOldMdf = IsModified;
				if(bOldMdf == value){
					return;
				}
				// 다시 값이 바뀔때(true->false)
				if(bOldMdf == true){
					isModified = value;
					ArrayList arrayChanged = new ArrayList();
					foreach (GoObject obj in main.Nodes){
						if((obj is ESP) && ((ESP)obj).Doc.IsModified){
							arrayChanged.Add(((ESP)obj).Doc);
						}
					}

					bool bSkipsUndoManager = main.SkipsUndoManager;
					main.SkipsUndoManager = true;
					main.IsModified = false;
					main.SkipsUndoManager = bSkipsUndoManager;

					for(int ncnt=0; ncnt<arrayChanged.Count; ncnt++){
						bSkipsUndoManager = ((GraphDoc)arrayChanged[ncnt]).SkipsUndoManager;
						((GraphDoc)arrayChanged[ncnt]).SkipsUndoManager = true;
						((GraphDoc)arrayChanged[ncnt]).IsModified = false;
						((GraphDoc)arrayChanged[ncnt]).SkipsUndoManager = bSkipsUndoManager;
					}
				}
			}
        }
		#endregion

		#region Member variable definition
		//pset
        public PSETSARRAY PSETS = new PSETSARRAY();
        public GROUPARRAY GROUPS = new GROUPARRAY();
        private TIMERSARRAY _timers = new TIMERSARRAY();

		/// <summary>
		/// Slot limits for the pools. The indexer setters check these bounds, and Init and Clear
		/// walk exactly this many slots.
		/// </summary>
		private static int PSETS_MAX = 512;
		private static int GROUP_MAX = 128;
		public static int TIMER_MAX = 8;
		private static int PRESETS_MAX = 16;

		/// <summary>
		/// Holds PRESETS_MAX entries from construction on, with null marking an empty slot.
		/// Positions 0..15 are always indexed directly and never appended.
		/// </summary>
		private ArrayList presets = new ArrayList(PRESETS_MAX);		
		private ArrayList _customs = new ArrayList();

		private ProjectInfo pInfo = new ProjectInfo();
                       
		private ProjectInfoForm pInfoForm = null;

		/// <summary>
		/// Holds the copied selection; ClipBoard reads and writes this same field.
		/// </summary>
		public GoSelection clipboardSelection = null;
		#endregion
		#region Initialize
		/// <summary>
		/// Empties every parameter set, group and timer slot and tells their panels. It then clears
		/// all sixteen preset slots through StorePreset(i, null), which needs the IDE's preset
		/// panel to exist.
		/// </summary>
		public void InitAppProject()
		{
            PSETS.Init();
            GROUPS.Init();
            TIMERS.Init();
            ClearPresetPanel();
		}

		#endregion

		#region swap preset
		/// <summary>
		/// iPresetIndex is 1-based.
		/// </summary>
		public void SwapPresetNode(AbstractNode ANodeSos, AbstractNode ANodeDis, int iPresetIndex)
		{
			// The node's entry is swapped in place: it is deleted for the old node and then added
			// for the new one.
			if(presets[iPresetIndex-1] != null){
				((Preset)presets[iPresetIndex-1]).SingleDelete(ANodeSos);
				((Preset)presets[iPresetIndex-1]).SingleAdd(ANodeDis, true);
			}
		}

		public void SwapPresetNode(AbstractNode ANodeSos, AbstractNode ANodeDis, Preset TargetPreset)
		{
			if(TargetPreset != null){
				TargetPreset.SingleDelete(ANodeSos);
				TargetPreset.SingleAdd(ANodeDis, true);
			}
		}
		#endregion

		#region search and return object

		/** 
		 * 해당 파라미터에 파라미터에 따라  return한다.
		 */
		public object GetTargetObject(string strTargetType, string strTargetKey)
		{
			// Searches the current graph document's nodes when one is set, and otherwise the whole
			// project. Every case parses strTargetKey as an integer. ESPNode matches top-level
			// nodes by PartID and keeps the last match. Node looks inside each ESP drawing and at
			// other top-level nodes, and stops at the first match. Preset, Group and ParameterSet
			// keys are 1-based slot numbers, and unknown types give null.
			AbstractNode[] Nodes;

			if(m_CurrentGraphDoc != null){
				Nodes = m_CurrentGraphDoc.Nodes;
			}else{
				Nodes = AbstractNode.GetProjectNodes();
			}

			object TargetObject = null;

			switch(strTargetType)
			{
				case "ESPNode":
					foreach(AbstractNode node in Nodes){

						if(node.PartID == int.Parse(strTargetKey)){
							TargetObject = node;
						}
					}
					break;
				case "Node":
					foreach(AbstractNode node in Nodes){

						if(node is ESP){
							ESP doc = (ESP)node;

							foreach(AbstractNode innernode in doc.Doc.Nodes){
								if(innernode.PartID == int.Parse(strTargetKey)){
									TargetObject = innernode;
									break;
								}
							}
						}else{
							if(node.PartID == int.Parse(strTargetKey)){
								TargetObject = node;
							}
						}

						if(TargetObject != null){
							break;
						}
					}
					break;
				// An empty preset slot yields a new Preset with that number. The new preset is
				// returned but not put into the slot.
				case "Preset":
					TargetObject = presets[int.Parse(strTargetKey)-1];

					if(TargetObject != null){
						break;
					}
					TargetObject = new Preset(int.Parse(strTargetKey), null);

					break;
				case "Group":
					TargetObject = Instance.GROUPS[int.Parse(strTargetKey)-1];
					break;
				case "ParameterSet":
					TargetObject = Instance.PSETS[int.Parse(strTargetKey)-1];
					break;
				


			}

			return TargetObject;
		}


		#endregion


		#region -- Default AppProject Object Properties
		/// <summary>
		/// Fixed pool of up to PSETS_MAX parameter sets, indexed from 0, while each set's own
		/// number is index+1. Each stored set has this pool's handler on all seven of its events,
		/// and the handler forwards them to AppProject's static events.
		/// </summary>
		public class PSETSARRAY : IParameterSetsProp
		{
            public ParameterSet this[int index]
            {
				get {

					// Reading past the end returns null instead of throwing.
					if (index >= contents.Count) return null;
					return (ParameterSet)contents[index];

				}

				// Unhooks the old occupant, hooks the new one and stores it, then raises
				// PSET_UPDATED for a non-null value. An index at or past Count appends, so the
				// item lands at position Count: setting index 5 on a 2-item list places it at 2.
				set {
					if (index > PSETS_MAX) return;

					ParameterSet pset = null;
					if (index < contents.Count && contents[index] is ParameterSet)
						pset = (ParameterSet)contents[index];

					if (pset != null) {
						pset.PSetNodeAdded -= new PSetEventHandler(OnChangeInPSet);
						pset.PSetNodeChanged -= new PSetEventHandler(OnChangeInPSet);
						pset.PSetNodeRemoved -= new PSetEventHandler(OnChangeInPSet);
						pset.PSetCreated -= new PSetEventHandler(OnChangeInPSet);
						pset.PSetChanged -= new PSetEventHandler(OnChangeInPSet);
						pset.PSetDeleted -= new PSetEventHandler(OnChangeInPSet);
						pset.PSetRenamed -= new PSetEventHandler(OnChangeInPSet);
					}

					if (value != null) {
						value.PSetNodeAdded += new PSetEventHandler(OnChangeInPSet);
						value.PSetNodeChanged += new PSetEventHandler(OnChangeInPSet);
						value.PSetNodeRemoved += new PSetEventHandler(OnChangeInPSet);
						value.PSetCreated += new PSetEventHandler(OnChangeInPSet);
						value.PSetChanged += new PSetEventHandler(OnChangeInPSet);
						value.PSetDeleted += new PSetEventHandler(OnChangeInPSet);
						value.PSetRenamed += new PSetEventHandler(OnChangeInPSet);
					}

					if (index < this.contents.Count) {
						this.contents[index] = value;
					}
					else {
						this.contents.Add(value);
					}

					if (value != null) {
						this.OnChangeInPSet(value, new PSetEventArgs(PSetEventType.PSET_UPDATED));
					} 
				}
			}

			public ParameterSet this[string name]
			{
				get {
					foreach(ParameterSet pset in contents)
					{
						if(pset != null && pset.Name == name)
						{
							return pset;
						}
					}

					return null;
				}
			}

			public int this[ParameterSet pset]
			{
				get {
					return this.contents.IndexOf(pset);
				}
			}

			
			public bool CanDeletePSets = false;


            private ArrayList contents = new ArrayList();

			
			/// <summary>
			/// Empties a filled slot: removes its nodes, closes its selection form and announces
			/// PSET_DELETED. It then stores null, which unhooks the handlers without raising
			/// another event. An empty slot is left as it is.
			/// </summary>
			public void Init(int index)
			{				
				if(this[index] == null)return;

				this[index].RemoveAll();
				this[index].CloseParameterSetSlectionForm();
				OnChangeInPSet(this[index], new PSetEventArgs(PSetEventType.PSET_DELETED));
				this[index] = null;
			}

			/// <summary>
			/// Init and Clear both empty every slot; they differ only in which panel event follows.
			/// </summary>
			public void Init()
			{
				for (int i=0; i<PSETS_MAX; i++){
					this.Init(i);
				}
				if (PSetPanelInit != null)
                    PSetPanelInit(this, null);
			}

            public void Clear() 
			{
                for (int i=0; i<PSETS_MAX; i++)
                    this.Init(i);
                if (PSetPanelClear != null)
                    PSetPanelClear(this, null);
            }

			/// <summary>
			/// Always starts from an emptied slot and creates a set numbered index+1, so slot 0
			/// holds set 1.
			/// </summary>
			public ParameterSet NewPset(int index)
			{

				this.Init(index);		// 해당 파라미터셋을 삭제합니다.
				ParameterSet newPset = new ParameterSet(index + 1);	// 새로운 파라미터셋을 생성합니다.
				this[index] = newPset;
				return newPset;

			}

            public int Count
            {
                get
                {
                    return contents.Count;
                }
            }

            public ArrayList Containts()
            {
                return contents;
            }

			//파라미터셋을 업데이트 합니다.
			public void UpdatePanel(){
				// Walks all PSETS_MAX positions. The getter returns null past the end, so a
				// shorter list is fine.
				for(int i = 0; i < PSETS_MAX; i++){
					ParameterSet pset = this[i];

					if(pset != null){
						pset.UpdatePSet();
					}
				}
			}

			public ParameterSet[] GetItems(){ return (ParameterSet[])contents.ToArray(typeof(ParameterSet));}


			// notification from each parameter set object
			private void OnChangeInPSet(ParameterSet pset, PSetEventArgs args)
			{
				// Maps each event type to one static event, with PSET_CHANGED and PSET_UPDATED
				// both sent as PSetChanged. Each event is raised only when it has subscribers.
				if (args.Type == PSetEventType.ADD_NODE) {
					if (PSetNodeAdded != null)
						PSetNodeAdded(pset, args);
				}
				else if (args.Type == PSetEventType.CHANGE_NODE) {
					if (PSetNodeChanged != null)
						PSetNodeChanged(pset, args);
				} 
				else if (args.Type == PSetEventType.REMOVE_NODE) {
					if (PSetNodeRemoved != null)
						PSetNodeRemoved(pset, args);
				} 
				else if (args.Type == PSetEventType.PSET_CREATED) {
					if (PSetCreated != null)
						PSetCreated(pset, args);
				} 
				else if (args.Type == PSetEventType.PSET_DELETED) {
					if (PSetDeleted != null)
						PSetDeleted(pset, args);
				} 
				else if (args.Type == PSetEventType.PSET_CHANGED || args.Type == PSetEventType.PSET_UPDATED) {
					if (PSetChanged != null)
						PSetChanged(pset, args);
				} 
				else if (args.Type == PSetEventType.PSET_RENAMED) {
					if (PSetRenamed != null)
						PSetRenamed(pset, args);
				} 
			}
		}


		/// <summary>
		/// Same pool pattern as PSETSARRAY, for up to GROUP_MAX groups numbered index+1.
		/// </summary>
		public class GROUPARRAY
		{
			public Group this[int index]
			{
				get {

					if (index >= contents.Count) return null;
					return (Group)contents[index];

				}

				// Same hook, store and append rules as the parameter-set indexer, raising
				// GROUP_UPDATED for a non-null value.
				set {
					if (index > GROUP_MAX) return;

					Group group = null;
					if (index < contents.Count && contents[index] is Group)
						group = (Group)contents[index];

					if (group != null) {
						group.GroupNodeAdded -= new GroupEventHandler(OnChangeInGroup);
						group.GroupNodeChanged -= new GroupEventHandler(OnChangeInGroup);
						group.GroupNodeRemoved -= new GroupEventHandler(OnChangeInGroup);
						group.GroupCreated -= new GroupEventHandler(OnChangeInGroup);
						group.GroupChanged -= new GroupEventHandler(OnChangeInGroup);
						group.GroupDeleted -= new GroupEventHandler(OnChangeInGroup);
						group.GroupRenamed -= new GroupEventHandler(OnChangeInGroup);
					}

					if (value != null) {
						value.GroupNodeAdded += new GroupEventHandler(OnChangeInGroup);
						value.GroupNodeChanged += new GroupEventHandler(OnChangeInGroup);
						value.GroupNodeRemoved += new GroupEventHandler(OnChangeInGroup);
						value.GroupCreated += new GroupEventHandler(OnChangeInGroup);
						value.GroupChanged += new GroupEventHandler(OnChangeInGroup);
						value.GroupDeleted += new GroupEventHandler(OnChangeInGroup);
						value.GroupRenamed += new GroupEventHandler(OnChangeInGroup);
					}

					if (index < this.contents.Count) {
						this.contents[index] = value;
					}
					else {
						this.contents.Add(value);
					}

					if (value != null) {
						this.OnChangeInGroup(value, new GroupEventArgs(GroupEventType.GROUP_UPDATED));
					} 
				}
			}

			public Group this[string name]
			{
				get {
					foreach(Group group in contents)
					{
						if(group != null && group.Name == name)
						{
							return group;
						}
					}

					return null;
				}
			}

			public int this[Group group]
			{
				get {
					return this.contents.IndexOf(group);
				}
			}

            /// <summary>
            /// First slot whose group has no nodes, or -1 when there is none. Empty slots are
            /// skipped.
            /// </summary>
            public int NextIndex
            {
               get
                {
                  int n = contents.Count;
                  for(int i = 0; i < n; i++)
                  {
					if(this[i] != null && this[i].Nodes.Length == 0){
						return i;
					}
                  }
                  return -1;
               }
			}



            private ArrayList contents = new ArrayList();
			public bool CanDeleteGroups = false;

			/// <summary>
			/// Besides removing the nodes, closes the group's selection form and master fader
			/// dialog before announcing GROUP_DELETED.
			/// </summary>
			public void Init(int index)
			{				
				if(this[index] == null)return;

				this[index].RemoveAll();
				this[index].CloseGruopSlectionForm();
				this[index].CloseMasterFaderDlg();
				OnChangeInGroup(this[index], new GroupEventArgs(GroupEventType.GROUP_DELETED));
				this[index] = null;
			}

            public void Init()
            {
                for (int i = 0; i < GROUP_MAX; i++)
                    this.Init(i);
                if (GroupPanelInit != null)
                    GroupPanelInit(this, null);
            }

			public void ClearPanel()
			{
				this.Clear();
			}

			public void Clear()
			{
                for (int i = 0; i < GROUP_MAX; i++)
                    this.Init(i);
                if (GroupPanelClear != null)
                    GroupPanelClear(this, null);
			}

			public Group NewGroup(int index)
			{
				this.Init(index);		// 해당 그룹을 삭제합니다.
				Group newGroup = new Group(index + 1);	// 새로운 그룹을 생성합니다.
				this[index] = newGroup;
				return newGroup;
			}

            public int Count
            {
                get
                {
                    return contents.Count;
                }
            }

			public ArrayList Containts()
			{
				return contents;
			}

			//그룹을 업데이트 합니다.
			public void UpdatePanel(){
				// Reads through AppProject.Instance.GROUPS and not through this object, so the
				// update walks the singleton's pool.
				for(int i = 0; i < GROUP_MAX; i++){
					Group group = AppProject.Instance.GROUPS[i];

					if(group != null){
						group.UpdateGroup();
					}
				}
			}

			public Group[] GetItems(){ return (Group[])contents.ToArray(typeof(Group));}
			/// <summary>
			/// Returns, in slot order, the groups that accept the node and are compatible with it
			/// against each group's base node. Empty slots are skipped.
			/// </summary>
			public Group[] GetCompatibleGroups(AbstractNode node){
				ArrayList compatibleGroupsArray = new ArrayList();
				foreach (Group group in contents) {	   
					if (group != null && group.IsConnectable(node) && group.IsCompatible(group.GroupBaseNode, node))
						compatibleGroupsArray.Add(group);
				}
				return (Group[])compatibleGroupsArray.ToArray(typeof(Group));
            }

			// notification from each group object
			private void OnChangeInGroup(Group group, GroupEventArgs args)
			{
				// GROUP_CHANGED, GROUP_LEVEL_CHANGED, GROUP_MUTE_CHANGED and GROUP_UPDATED all
				// reach subscribers as GroupChanged.
				if (args.Type == GroupEventType.ADD_NODE) {
					if (GroupNodeAdded != null)
						GroupNodeAdded(group, args);
				}
				else if (args.Type == GroupEventType.CHANGE_NODE) {
					if (GroupNodeChanged != null)
						GroupNodeChanged(group, args);
				} 
				else if (args.Type == GroupEventType.REMOVE_NODE) {
					if (GroupNodeRemoved != null)
						GroupNodeRemoved(group, args);
				} 
				else if (args.Type == GroupEventType.GROUP_CREATED) {
					if (GroupCreated != null)
						GroupCreated(group, args);
				} 
				else if (args.Type == GroupEventType.GROUP_CHANGED || args.Type == GroupEventType.GROUP_LEVEL_CHANGED || args.Type == GroupEventType.GROUP_MUTE_CHANGED) {
					if (GroupChanged != null)
						GroupChanged(group, args);
				} 
				else if (args.Type == GroupEventType.GROUP_DELETED) {
					if (GroupDeleted != null) {
						GroupDeleted(group, args);
					}
				}
				else if (args.Type == GroupEventType.GROUP_UPDATED) {
					if (GroupChanged != null)
						GroupChanged(group, args);
				}
				else if (args.Type == GroupEventType.GROUP_RENAMED) {
					if (GroupRenamed != null)
						GroupRenamed(group, args);
				} 
			}
		}


		/// <summary>
		/// Same pool pattern for up to TIMER_MAX timers numbered index+1. Here Init clears a
		/// timer's actions and closes its date form.
		/// </summary>
		public class TIMERSARRAY
		{
            public Timer this[int index]
            {
				get {

					if (index >= contents.Count) return null;
					return (Timer)contents[index];

				}

				set {
					if (index > TIMER_MAX) return;

					Timer timer = null;
					if (index < contents.Count && contents[index] is Timer)
						timer = (Timer)contents[index];

					if (timer != null) {
						timer.TimerActionAdded -= new TimerEventHandler(OnChangeInTimer);
						timer.TimerActionChanged -= new TimerEventHandler(OnChangeInTimer);
						timer.TimerActionRemoved -= new TimerEventHandler(OnChangeInTimer);
						timer.TimerCreated -= new TimerEventHandler(OnChangeInTimer);
						timer.TimerChanged -= new TimerEventHandler(OnChangeInTimer);
						timer.TimerDeleted -= new TimerEventHandler(OnChangeInTimer);
						timer.TimerRenamed -= new TimerEventHandler(OnChangeInTimer);
					}

					if (value != null) {
						value.TimerActionAdded += new TimerEventHandler(OnChangeInTimer);
						value.TimerActionChanged += new TimerEventHandler(OnChangeInTimer);
						value.TimerActionRemoved += new TimerEventHandler(OnChangeInTimer);
						value.TimerCreated += new TimerEventHandler(OnChangeInTimer);
						value.TimerChanged += new TimerEventHandler(OnChangeInTimer);
						value.TimerDeleted += new TimerEventHandler(OnChangeInTimer);
						value.TimerRenamed += new TimerEventHandler(OnChangeInTimer);
					}

					if (index < this.contents.Count) {
						this.contents[index] = value;
					}
					else {
						this.contents.Add(value);
					}

					if (value != null) {
						this.OnChangeInTimer(value, new TimerEventArgs(TimerEventType.TIMER_UPDATED));
					} 
				}
			}

			public Timer this[string name]
			{
				get {
					foreach(Timer timer in contents)
					{
						if(timer != null && timer.Name == name)
						{
							return timer;
						}
					}

					return null;
				}
			}

			public int this[Timer timer]
			{
				get {
					return this.contents.IndexOf(timer);
				}
			}



            private ArrayList contents = new ArrayList();


			public void Init(int index)
			{				
				if(this[index] == null)return;

				this[index].RemoveActionAll();
				this[index].CloseDateForm();
				OnChangeInTimer(this[index], new TimerEventArgs(TimerEventType.TIMER_DELETED));
				this[index] = null;
			}

            public void Init()
            {
                for (int i = 0; i < TIMER_MAX; i++)
                    this.Init(i);
                if (TimerPanelInit != null)
                    TimerPanelInit(this, null);
            }

            public void Clear()
            {
                for (int i = 0; i < TIMER_MAX; i++)
                    this.Init(i);
                if (TimerPanelClear != null)
                    TimerPanelClear(this, null);
            }

			public Timer NewTimer(int index)
			{
				this.Init(index);		// 해당 타이머를 삭제합니다.
				Timer newTimer = new Timer(index + 1);	// 새로운 타이머를 생성합니다.
				this[index] = newTimer;
				return newTimer;
			}

            public int Count
            {
                get
                {
                    return contents.Count;
                }
            }

			public ArrayList Containts()
			{
				return contents;
			}

			//타이머를 업데이트 합니다.
			public void UpdatePanel(){
				for(int i = 0; i < TIMER_MAX; i++){
					Timer timer = this[i];

					if(timer != null){
						timer.UpdateTimer();
					}
				}
			}

			public Timer[] GetItems(){ return (Timer[])contents.ToArray(typeof(Timer));}


			// notification from each timer object
			private void OnChangeInTimer(Timer timer, TimerEventArgs args)
			{
				// TIMER_CHANGED and TIMER_UPDATED both reach subscribers as TimerChanged.
				if (args.Type == TimerEventType.ACTION_ADDED) {
					if (TimerActionAdded != null)
						TimerActionAdded(timer, args);
				}
				else if (args.Type == TimerEventType.ACTION_REMOVED) {
					if (TimerActionRemoved != null)
						TimerActionRemoved(timer, args);
				} 
				else if (args.Type == TimerEventType.ACTION_CHANGED) {
					if (TimerActionChanged != null)
						TimerActionChanged(timer, args);
				} 
				else if (args.Type == TimerEventType.TIMER_CREATED) {
					if (TimerCreated != null)
						TimerCreated(timer, args);
				} 
				else if (args.Type == TimerEventType.TIMER_CHANGED || args.Type == TimerEventType.TIMER_UPDATED) {
					if (TimerChanged != null)
						TimerChanged(timer, args);
				} 
				else if (args.Type == TimerEventType.TIMER_DELETED) {
					if (TimerDeleted != null)
						TimerDeleted(timer, args);
				} 
				else if (args.Type == TimerEventType.TIMER_RENAMED) {
					if (TimerRenamed != null)
						TimerRenamed(timer, args);
				} 
			}
		}


		#endregion

		#region IProjectEvent Meanver
        public TIMERSARRAY TIMERS
        {
            get { return _timers;}
        }

		/// <summary>
		/// Empties the group's nodes but keeps the group in its slot; an empty slot is ignored.
		/// </summary>
		public void RemoveGroup(int groupIndex)
		{			
			Group group = this.GROUPS[groupIndex];
			if(group == null)return;

			group.RemoveAll();
		}


        /// <summary>
        /// Pool events are static, so their handlers stay attached even if Instance is replaced.
        /// The preset and custom events belong to the instance.
        /// </summary>
        public static event ParameterSetPanel.PSetPanelEventHandler PSetPanelInit;
        public static event ParameterSetPanel.PSetPanelEventHandler PSetPanelClear;

        public static event PSetEventHandler PSetNodeAdded;
        public static event PSetEventHandler PSetNodeChanged;
        public static event PSetEventHandler PSetNodeRemoved; 
		public static event PSetEventHandler PSetCreated;
        public static event PSetEventHandler PSetDeleted;
        public static event PSetEventHandler PSetChanged;
        public static event PSetEventHandler PSetRenamed;

        public static event GroupsPanelForm.GroupPanelEventHandler GroupPanelInit;
        public static event GroupsPanelForm.GroupPanelEventHandler GroupPanelClear;

        public static event GroupEventHandler GroupNodeAdded;
        public static event GroupEventHandler GroupNodeChanged;
        public static event GroupEventHandler GroupNodeRemoved; 
		public static event GroupEventHandler GroupCreated;
        public static event GroupEventHandler GroupChanged;
        public static event GroupEventHandler GroupDeleted;
		public static event GroupEventHandler GroupRenamed;

        public static event TimerPanel.TimerPanelEventHandler TimerPanelInit;
        public static event TimerPanel.TimerPanelEventHandler TimerPanelClear;

        public static event TimerEventHandler TimerActionAdded;
        public static event TimerEventHandler TimerActionChanged;
        public static event TimerEventHandler TimerActionRemoved;
        public static event TimerEventHandler TimerCreated;
        public static event TimerEventHandler TimerDeleted;
        public static event TimerEventHandler TimerChanged;
        public static event TimerEventHandler TimerRenamed;

        public event PresetEventHandler PresetStored;
        public event PresetEventHandler PresetRecalled;
        public event PresetEventHandler PresetCleared;
		public event PresetEventHandler PresetRenamed;

		

		private void InitializeProjectPreset()
		{
			for( int n=0; n<PRESETS_MAX; n++ ) {
				presets.Add(null);
			}
		}

		/// <summary>
		/// A typed copy of all sixteen slots, nulls included, so position i is slot i.
		/// </summary>
		public Preset[] Presets
		{
			get
			{
				return (Preset[])presets.ToArray(typeof(Preset));
			}
		}

		/// <summary>
		/// Puts a preset into a slot without changing its Index or raising any event, unlike
		/// StorePreset.
		/// </summary>
		public void SetPreset(int iIndex, Preset Target)
		{
			presets[iIndex] = Target;
		}

		public Preset GetPreset(int index)
		{
			if (index >= presets.Count)
				return null;
			else
				return (Preset)presets[index];
		}

		/// <summary>
		/// Rebuilds every stored preset against the project's current nodes and raises PresetStored
		/// for each one.
		/// </summary>
		public void RefreshPresets()
		{
			AbstractNode[] nodes = AbstractNode.GetProjectNodes();
			PresetPanel presetPanel = IDEForm.App.GetPrimaryPresetPanel();

			foreach (Preset preset in presets){
				if(preset != null){
					preset.updatePreset(nodes);
					
					if (this.PresetStored != null){
						this.PresetStored(preset, new PresetEventArgs(PresetEventType.STORE_PRESET));
					}
				}
			}
		}

		/// <summary>
		/// Nothing happens when any argument is null or the ID did not change. Unlike the ESP and
		/// Duplo versions, no PresetStored event follows.
		/// </summary>
		public void RefreshTechnicID(Technic technic, string oldID, string newID)
		{
			if(technic == null || oldID == null || newID == null){
				return;
			}

			if(oldID == newID){
				return;
			}
			
			foreach (Preset preset in presets){
				if(preset != null){
					preset.updatePresetTechnicID(technic, oldID, newID);
				}
			}
		}

		public void RefreshEspID(ESP esp, string oldID, string newID)
		{
			if(esp == null || oldID == null || newID == null){
				return;
			}

			if(oldID == newID){
				return;
			}

			foreach (Preset preset in presets){
				if(preset != null){
					preset.updatePresetEspID(esp, oldID, newID);

					if (this.PresetStored != null){
						this.PresetStored(preset, new PresetEventArgs(PresetEventType.STORE_PRESET));
					}
				}
			}
		}

		public void RefreshDuploID(Duplo duplo, string oldAddress, string newAddress)
		{
			if(duplo == null || oldAddress == null || newAddress == null){
				return;
			}

			if(oldAddress == newAddress){
				return;
			}

			foreach (Preset preset in presets){
				if(preset != null){
					preset.updatePresetDuploID(duplo, oldAddress, newAddress);

					if (this.PresetStored != null){
						this.PresetStored(preset, new PresetEventArgs(PresetEventType.STORE_PRESET));
					}
				}
			}
		}




		/// <summary>
		/// Makes sure the project has exactly one main ESP when it has any ESP. If none is flagged,
		/// the first ESP after sorting with SortArrayUsePartsID is flagged. If several are flagged,
		/// all but the first after that sort are cleared. All ESP views are then invalidated, and a
		/// project with no ESPs is left alone.
		/// </summary>
		public void CheckMainESP(){

			AbstractNode [] arrayNodes = AbstractNode.GetProjectNodes();
			ArrayList arrayESP = new ArrayList();
			foreach(AbstractNode node in arrayNodes){
				if(node is ESP){
					arrayESP.Add(node);
				}
			}
			if(arrayESP.Count > 0){			

				SortArrayUsePartsID sort = new SortArrayUsePartsID();

				// find mainESP
				ArrayList arrayMainESP = new ArrayList();
				foreach(ESP ESPNode in arrayESP){
					if(ESPNode.IsMainESP){
						arrayMainESP.Add(ESPNode);
					}
				}

				switch(arrayMainESP.Count){
					// error :: zero main ESP
					// fix :: find out ESP who has lowest PartID number, and set it as Main-ESP
					case 0:
						arrayESP.Sort(sort);
						((ESP)arrayESP[0]).IsMainESP = true;
						break;

					// no error :: only one mainESP
					// OK :: do nothing
					case 1:						
						break;

					// error :: multi mainESP
					// fix :: find out ESP who has lowest PartID number, and set others as not main-ESP
					default:
						arrayMainESP.Sort(sort);
						for(int i=1; i<arrayMainESP.Count; i++){
							((ESP)arrayMainESP[i]).IsMainESP = false;
						}
						break;
				}

				// Invalidate ESP views
				foreach(ESP ESPNode in arrayESP){
					ESPNode.InvalidateViews();
				}
			}
		}

		public void ChangeSlotModuleData()
		{
			RefreshPresets();
		}

		/// <summary>
		/// Refreshes the presets, then enforces the single-main-ESP rule, and then has the main
		/// form push the current data.
		/// </summary>
		public void ChangeModuleData()
		{
			RefreshPresets();
			CheckMainESP();

			AppMain.GetMainForm().PushNowData();
		}

		/// <summary>
		/// index is the 0-based slot, and a stored preset gets Index = index+1. Storing null clears
		/// the slot and resets the panel entry, raising PresetCleared only if something was there.
		/// A non-null preset raises PresetStored and updates the panel. Either way the IDE change
		/// flag is set.
		/// </summary>
		public void StorePreset(int index, Preset preset)
		{
			// select index of preset.
			if(preset != null){
				preset.Index = index + 1;
			}

			Preset oldPreset = (Preset)presets[index];
			presets[index] = preset;
			
            if (preset == null){
				if (this.PresetCleared != null && oldPreset != null){
					this.PresetCleared(oldPreset, new PresetEventArgs(PresetEventType.CLEAR_PRESET));
				}
				IDEForm.App.PresetPanel.OnResetPreset(index);
			}else{
				if (this.PresetStored != null){
					this.PresetStored(preset, new PresetEventArgs(PresetEventType.STORE_PRESET));
				}
				IDEForm.App.PresetPanel.OnStorePreset(index);				
			}

			IDEForm.SetChangeFlag(true);
		}
		
		public void AddPresetEventHandler(Preset preset)
		{
			preset.PresetRenamed += new PresetEventHandler(OnChangeInPreset);
		}

		/// <summary>
		/// Takes a new snapshot of every project node as preset index+1, replacing whatever the
		/// slot held.
		/// </summary>
		public void StorePreset(int index)
		{
			AbstractNode [] nodes = AbstractNode.GetProjectNodes();

			this.StorePreset(index, new Preset(index + 1, nodes));
		}

		/// <summary>
		/// Renaming an empty slot first stores an empty Preset there, so the name has an object to
		/// go on. The rename event then carries a null old name.
		/// </summary>
		public void SetPresetName(int index, string name){
			Preset preset = (Preset)presets[index];
		
			string oldName = preset == null ? null : preset.Name;

			if(preset == null){ // 프리셋이 store인 상태(기본 데이터가 없는 상태) 에서 이름이 바뀔경우
				StorePreset(index, new Preset());
				preset = (Preset)presets[index];
			}


			preset.Name = name;


			if(this.PresetRenamed != null){
				PresetEventArgs args = new PresetEventArgs(PresetEventType.RENAME_PRESET);
				args.OldName = oldName;
				this.PresetRenamed(preset, args);
			}
		}

		private void OnChangeInPreset(Preset preset, PresetEventArgs args)
		{
			if(args.Type == PresetEventType.RENAME_PRESET){
				if(this.PresetRenamed != null){
					this.PresetRenamed(preset, args);
				}
			}
		}




		// 디바이스들에게 프리셋 정보를 보낸후  자신의 로컬에서도 진행한다.
		public void RecallPreset(int index)
		{
			// index is the 0-based slot. Each connected ESP gets a PRESET recall naming the
			// preset's own number, so slot 2 sends PRESET3, and disconnected ESPs are skipped.
			// Flashback then applies the preset locally. In online mode every ESP, connected or
			// not, is also sent the link-table change for index+1.
			Preset preset = this.GetPreset(index);
			if(preset == null)return;			
			
			AbstractNode[] arraNowDevice = IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
			ESP TargetEsp;
				
			foreach(AbstractNode node in arraNowDevice){
				TargetEsp = (ESP)node;
						
				if(TargetEsp.IsConnected == false){
					continue;
				}

				TargetEsp.SendRecallSnapShots("PRESET", "PRESET" + preset.Index.ToString());
			}

			preset.Flashback();

			if(IDEForm.App.m_OnlineMode == true){
				AbstractNode[] aryTargetNodes =	IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
				ESP espTemp;
				foreach (AbstractNode targetNode in aryTargetNodes) {
					espTemp= (targetNode as ESP);
					espTemp.SendLinkTableChange(index+1, true);
				}
			}
		}

        public void RecallPset(int index)
		{
			// Same pattern for parameter sets: connected ESPs get a PARAMSET recall with the set's
			// number, then the set is applied locally. There is no online-mode step here.
			ParameterSet pset = this.PSETS[index];
			if(pset == null)return;


			AbstractNode[] arraNowDevice = IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP));
			ESP TargetEsp;
				
			//디바이스들에게 파라이터셋 정보를 보낸다.
			foreach(AbstractNode node in arraNowDevice){
				TargetEsp = (ESP)node;
						
				if(TargetEsp.IsConnected == false){
					continue;
				}

				TargetEsp.SendRecallSnapShots("PARAMSET", "PARAMSET" + pset.Index.ToString());
			}		

			pset.Flashback();
		}


		/// <summary>
		/// Each stored preset memorizes the new node's parent ESP, and the preset panel tree is
		/// refreshed at the 1-based position. index counts every slot, empty ones too, so it stays
		/// aligned with the panel.
		/// </summary>
		public void AddNode(AbstractNode ANode)
		{
			PresetPanel presetPanel = IDEForm.App.GetPrimaryPresetPanel();
			int index = 1;

			foreach (Preset preset in this.presets) {
				if(preset != null){
					//사용자편의성을 위해 게이트웨이아다프터가 하나 들어갈때 esp로 기준을 적용한다.
					preset.Memorize(ANode.ParentESP, true);
					presetPanel.UpdatePresetTreeFromOutSide(index, preset);
				
				}
				index++;
			}
		}



		/// <summary>
		/// Context-menu handler. The sender's owner must be exactly a Preset, and its 1-based Index
		/// is turned into the 0-based slot.
		/// </summary>
		public void RecallPreset(object sender, EventArgs e)
		{
			if(sender != null && sender is ManagedObjectContainer){
				ManagedObjectContainer container = (ManagedObjectContainer)sender;
				ManagedObject obj = container.OwnerObject;
				if(obj != null && obj.GetType() == typeof(Preset)){
					int nx = ((Preset)obj).Index;
					AppProject.Instance.RecallPreset(nx - 1);
				}
			}
		}

		/// <summary>
		/// Asks for confirmation first. OK clears the slot by storing null, and Cancel does
		/// nothing.
		/// </summary>
		public void ClearPreset(object sender, EventArgs e)
		{
			if(sender != null && sender is ManagedObjectContainer){
				ManagedObjectContainer container = (ManagedObjectContainer)sender;
				ManagedObject obj = container.OwnerObject;
				if(obj != null && obj.GetType() == typeof(Preset)){
					Preset preset = (Preset)obj;
					int nx = preset.Index;
					string msgBoxText = "Would you like to clear the Preset " + preset.Index + ": " + preset.Name + "?";
					DialogResult dialogRet = MessageBox.Show(msgBoxText, "Clear Preset", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					if(DialogResult.OK == dialogRet)
						AppProject.Instance.StorePreset(nx - 1, null);
				}		
			}
		}

		/// <summary>
		/// After confirmation, overwrites the preset with a fresh snapshot of the current nodes.
		/// </summary>
		public void StorePreset(object sender, EventArgs e)
		{
			if(sender != null && sender is ManagedObjectContainer){
				ManagedObjectContainer container = (ManagedObjectContainer)sender;
				ManagedObject obj = container.OwnerObject;
				if(obj != null && obj.GetType() == typeof(Preset)){
					Preset preset = (Preset)obj;
					int nx = preset.Index;
					string msgBoxText = "Would you like to overwrite the Preset " + preset.Index + ": " + preset.Name + "?";
					DialogResult dialogRet = MessageBox.Show(msgBoxText, "Store Preset", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					if(DialogResult.OK == dialogRet)
						AppProject.Instance.StorePreset(nx - 1);
				}		
			}
		}

		/// <summary>
		/// Groups and parameter sets are tested with is, so subclasses pass. The slot keeps its
		/// object, and only its nodes are removed.
		/// </summary>
		public void ClearGroup(object sender, EventArgs e)
		{
			if(sender != null && sender is ManagedObjectContainer){
				ManagedObjectContainer container = (ManagedObjectContainer)sender;
				ManagedObject obj = container.OwnerObject;
				if(obj != null && obj is Group){
					Group group = (Group)obj;
					int nx = group.Index;
					AppProject.Instance.RemoveGroup(nx - 1);
				}		
			}
		}
		
		public void ClearPset(object sender, EventArgs e)
		{
			if(sender != null && sender is ManagedObjectContainer){
				ManagedObjectContainer container = (ManagedObjectContainer)sender;
				ManagedObject obj = container.OwnerObject;
				if(obj != null && obj is ParameterSet){
					ParameterSet pset = (ParameterSet)obj;
					int nx = pset.Index;
					AppProject.Instance.RemovePset(nx - 1);
				}		
			}
		}


		/// <summary>
		/// pIndex is a slot position. The slot is emptied and stays in the list.
		/// </summary>
		public void RemovePreset(int pIndex)
		{
			// PresetCleared fires even when the slot is already empty, passing null. Unlike
			// StorePreset, the preset panel is not told.
			if (this.PresetCleared != null)
				this.PresetCleared((Preset)presets[pIndex], new PresetEventArgs(PresetEventType.CLEAR_PRESET));

			presets[pIndex] = null;
		}

		public void RemovePset(int pIndex)
		{
			ParameterSet pset = PSETS[pIndex];
			if(pset == null)return;
			
			pset.RemoveAll();
		}



		public void RemoveTimer(int timerIndex)
		{
			Timer timer = TIMERS[timerIndex];
			if(timer == null)return;
			
			timer.RemoveActionAll();
		}

		public void ClearPresetPanel()
		{
			for (int i = 0; i < PRESETS_MAX; i++)
				this.StorePreset(i, null);			
		}
		#endregion

		#region Custom member variables
		public event CustomEventHandler CustomAdded;
		public event CustomEventHandler CustomRemoved;
		#endregion

		#region Custom properties
		/// <summary>
		/// A typed copy, so adding to it or removing from it does not change the project's list.
		/// </summary>
		public Custom[] Customs
		{
			get
			{
				return (Custom[])_customs.ToArray(typeof(Custom));
			}
		}

		public int CustomsCount
		{
			get { return _customs.Count; }
		}

		// num = 128
		public void OnAddNewCustomRequest(object sender, EventArgs e)
		{
			// At most 128 customs are allowed. A new one is numbered one past the current count,
			// so the fourth gets Index 4, and its view is built after CustomAdded has run.
			if(CustomsCount >= 128)
				return;

			Custom custom = Custom.CreateInstance();
			custom.Index = CustomsCount + 1;
			_customs.Add(custom);
			CustomAdded(custom, new EventArgs());
			custom.MakeView();
		}

		public void OnRemoveCustomRequest(object sender, EventArgs e)
		{
			// Only a ManagedMenuItem sender is handled. Its owner is the custom removed: its view
			// is destroyed, it leaves the list, and CustomRemoved is raised. The remaining customs
			// keep their Index values.
			if(CustomsCount <= 0)
				return;

			if(sender != null && sender is ManagedMenuItem){
				Custom custom = (Custom)((ManagedMenuItem)sender).OwnerObject;
				custom.DestroyView();
				_customs.Remove(custom);
				CustomRemoved(custom, new EventArgs());
			}
		}
		#endregion


		//----- Information -----.
		#region Information
		public ProjectInfo Info
		{
			get { return pInfo; }
			// Sets the IDE change flag only when the new info differs, by EqualsEx, from the
			// current info.
			set { 
			
				if(pInfo != null) if(pInfo.EqualsEx(value) == false) IDEForm.SetChangeFlag(true);

				pInfo = value; 
			}
		}

		public void OnSettingProjectInfo(object sender, EventArgs e)
		{
			// Reuses the form until it is disposed and then makes a new one. The form opens
			// modally over the IDE window.
			if(pInfoForm == null || pInfoForm.IsDisposed){
				pInfoForm = new ProjectInfoForm();
			}

			pInfoForm.ShowDialog(IDEForm.App);
		}

		#endregion
	


		//----- Password -----
		#region Password

		public bool PasswdIsEmpty{
			// True when the stored password equals what ConvertPasswordToSecretKeys returns for an
			// empty string.
			get{
				string str = "";
				if(this.pInfo.Passwd == SecretKeysHelper.ConvertPasswordToSecretKeys(str)){
					return true;
				}else{
					return false;
				}
			}
		}

		#endregion

		#region Clipboard
		public GoSelection ClipBoard
		{
			get { return clipboardSelection; }
			set { clipboardSelection = value; }
		}
		#endregion



		//----- Registry -----.
		#region Registry

		#region Registry member variables
		private static readonly string WINDOW_STATE = @"Software\Norvivex\ControlSpace Designer " + Instance.ProjectVersion.ToString() + @"\WindowState";
		/// <summary>
		/// Value names under the window-state key. All are stored as strings;
		/// GetRegistry_WindowInfo parses them back to integers, except the window state and
		/// sub-window text.
		/// </summary>
		private static readonly string STATE_WIDTH = "Width";
		private static readonly string STATE_HEIGHT = "Height";
		private static readonly string STATE_X = "X";
		private static readonly string STATE_Y = "Y";
		private static readonly string STATE_SUBWINDOW = "SubWindow";
		private static readonly string STATE_UNDOCOUNT = "UndoCount";
		private static readonly string STATE_POSITION = "SubPosition";	

		private static readonly string STATE_WINDOWSTATE = "WindowState";
		#endregion

		/// <summary>
		/// The key path contains the project version text, such as 2.500, so each version keeps its
		/// own window settings. CreateSubKey opens the key or creates it. Each value is written in
		/// its own try, so one failing value does not stop the rest.
		/// </summary>
		public static void SetRegistry_WindowInfo()
		{
			IDEForm form = AppMain.GetMainForm();
			if (form == null)
				return;

			RegistryKey appKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(AppProject.WINDOW_STATE);
			try{
				appKey.SetValue(AppProject.STATE_X,			form.GetStringGeometry(AppProject.STATE_X));
			}catch(Exception){
			}

			try{
				appKey.SetValue(AppProject.STATE_Y,			form.GetStringGeometry(AppProject.STATE_Y));
			}catch(Exception){
			}

			try{
				appKey.SetValue(AppProject.STATE_WIDTH,		form.GetStringGeometry(AppProject.STATE_WIDTH));
			}catch(Exception){
			}

			try{
				appKey.SetValue(AppProject.STATE_HEIGHT,	form.GetStringGeometry(AppProject.STATE_HEIGHT));
			}catch(Exception){
			}

			try{
				appKey.SetValue(AppProject.STATE_SUBWINDOW,	form.GetIDEFormWindowsString());
			}catch(Exception){
			}

			try{
				appKey.SetValue(AppProject.STATE_UNDOCOUNT,	form.GetUndoCountMax().ToString());
			}catch(Exception){
			}

			try{
				appKey.SetValue(AppProject.STATE_WINDOWSTATE,	form.GetIDEFormState());
			}catch(Exception){
			}
		}

		/// <summary>
		/// Deletes the whole key. Any error, including a missing key, is swallowed.
		/// </summary>
		public static void RemoveRegistry_WindowInfo()
		{
			try{
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(AppProject.WINDOW_STATE);
			}catch{
			}
		}

		/// <summary>
		/// Returns false for null or for text Int32.Parse rejects, and leaves iData unchanged in
		/// that case. "120" gives true and 120, while "12px" gives false.
		/// </summary>
		public static bool ChangeStringToInt(string strData, ref int iData)
		{
			if(strData == null){
				return false;
			}

			try{
				iData = Int32.Parse(strData);
			}catch(Exception){
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Applies each saved value only when it parses, so a missing or corrupt entry keeps the
		/// form's current setting. The window state text is passed on as read, even when null. A
		/// missing or empty sub-window string resets the sub-windows to their defaults instead.
		/// </summary>
		public static void GetRegistry_WindowInfo()
		{
			IDEForm form = AppMain.GetMainForm();
			if (form == null)
				return;
			RegistryKey appKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(AppProject.WINDOW_STATE);
			
			int iData = 0;
			string strData;
			
			strData = (string)appKey.GetValue(AppProject.STATE_X);			
			if(ChangeStringToInt(strData, ref iData)){
				form.SetStringGeometry(AppProject.STATE_X, iData);
			}

			strData = (string)appKey.GetValue(AppProject.STATE_Y);			
			if(ChangeStringToInt(strData, ref iData)){
				form.SetStringGeometry(AppProject.STATE_Y, iData);
			}

			strData = (string)appKey.GetValue(AppProject.STATE_WIDTH);	
			if(ChangeStringToInt(strData, ref iData)){
				form.SetStringGeometry(AppProject.STATE_WIDTH, iData);
			}

			strData = (string)appKey.GetValue(AppProject.STATE_HEIGHT);		
			if(ChangeStringToInt(strData, ref iData)){
				form.SetStringGeometry(AppProject.STATE_HEIGHT, iData);
			}

			strData = (string)appKey.GetValue(AppProject.STATE_UNDOCOUNT);	
			if(ChangeStringToInt(strData, ref iData)){
				form.SetUndoCountMax(iData);
			}

			strData = (string)appKey.GetValue(AppProject.STATE_WINDOWSTATE);	
			form.SetIDEFormState(strData);


			strData = (string)appKey.GetValue(AppProject.STATE_SUBWINDOW);	
			if(strData == null){
				form.ToDefaultSetting_SubWindowState();
				return;
			}else if(strData.Length == 0){
				form.ToDefaultSetting_SubWindowState();
				return;
			}

			form.SetIDEFormWindowsString(strData);
		}
		#endregion

		#region Import functions

		/// <summary>
		/// Platform-invoke declarations of the Win32 high-resolution performance counter and of its
		/// ticks-per-second frequency.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern bool QueryPerformanceCounter(out long lData);

		[DllImport("kernel32.dll")]
		public static extern short QueryPerformanceFrequency(ref long lFrequency);
		#endregion



	}
}
