/*
 * Adds per-property numeric validation to the escape-key form base. AddUseData registers each tag
 * once, reading maximum, minimum, step, default and format from the node's PropertyConfig, with
 * the constants as fallback, into parallel ArrayLists. UpdateCurrentIndex picks the row by a
 * control's Tag, and the Now* getters read that row, so it must run before any conversion.
 * Converters snap values to the 1/StepPerPitch grid, clamp them, and treat a minimum of -999 as
 * the "-∞" sentinel. TextBoxes paired with TrackBars mirror each other. OnControlUpdate writes
 * control to node, OnValueChangeEvent writes node to control, and ComboBox changes push main-form
 * history.
 */
using System;
using System.Windows.Forms;

using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;
using Norvivex.Creator.General;
using static Norvivex.Creator.General.AppProject.StoreHouse;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// AbstractFormUseEscapeKeyHandlerから派生したプロパティ表示用の共通基本クラス 
    /// </summary>
    public class AbstructFormUseValidateProperty : AbstractFormUseEscapeKeyHandler
    {
        /// <summary> 最大値文字列 </summary>
        public const string strMaximum = "∞";
        /// <summary> 最小値文字列 </summary>
        public const string strMinimum = "-∞";

        /// <summary>The block as stored after the last history entry a combo box change pushed (none until one is held).</summary>
        private StorageBottle m_MyBackUp;

        /// <summary> 12cmスピーカでTrackBarを画面確認し決めた、単位長あたりの部数 </summary>
        public const double dBase = 121;
        /// <summary>
        /// 12cmスピーカでTrackBarを画面確認し決めた、TrackBarで動かせる最大の距離 <para/>
        /// 121.0 + ( 0.5 * 48 ) = 145
        /// </summary>
        public const double dTrackBarStepMaximum = 145;
        /// <summary>
        /// ダミー処理用の最小値
        /// </summary>
        public const double dDBMinimum = -999;
        /// <summary> ダミー処理用の最小値(-999) </summary>
        public const string strDBMinimum = "-999";
        /// <summary> ダミー処理用の最小値(-999.0) </summary>
        public const string strDBMinimumF1 = "-999.0";
        /// <summary> 最小値とこの値の間の入力は、この値に丸められる </summary>
        public const double dDummyBorder = -60;
        /// <summary> この値の入力は最小値文字列として扱う </summary>
        public const double dTrickBorder = -60.5;



        /// <summary> 断面１データ用。 最大値の初期化文字列 </summary>
        public const double dDefaultCurrentMaximum = 12;
        /// <summary> 断面１データ用。 最小値の初期化文字列 </summary>
        public const double dDefaultCurrentMinimum = -999;
        /// <summary> 断面１データ用。 ステップ値の初期化文字列 </summary>
        public const double dDefaultCurrentStep = 0.5;
        /// <summary> 断面１データ用。 デフォルト値の初期化文字列 </summary>
        public const double dDefaultCurrentDefault = 0;
        /// <summary> 断面１データ用。 TrackBarの最大値初期化文字列 </summary>
        public const double dDefaultCurrentTrackBarMax = dTrackBarStepMaximum;
        /// <summary> 断面１データ用。 TrackBarの基準値初期化文字列 </summary>
        public const double dDefaultCurrentTrackBarBase = dBase;
        /// <summary> 断面１データ用。 TrackBarの2ステップ値の初期化文字列 </summary>
        public const double dDefaultCurrentStepPerPitch = 2;
        /// <summary> 断面１データ用。 フォーマット文字列 </summary>
        public const string strDefaultCurrentFormat = "{0:f1}";

        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayUseTag;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayMaximum;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayMinimum;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayStep;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayDefault;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayFormat;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayTrackBarMax;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayTrackBarBase;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayStepParPitch;
        /// <summary> 端子へのデータ入力用 </summary>
        protected System.Collections.ArrayList ArrayPairControl;
        /// <summary> 端子へのデータ入力用の現在のインデックスアドレス </summary>
        protected int iCurrentDataIndex;




        /// <summary> Unitpropertyに関して、最後に更新を行ったコントロール</summary>
        public System.Windows.Forms.Control LastUpdateControl_AbstructFormUseValidateProperty= null;



        /// <summary>
        /// XMLシリアライズ実装のために必要なデフォルトコンストラクタ。
        /// INode型オブジェクトを引数にとる通常のコンストラクタから
        /// 呼び出してはならない。
        /// </summary>
        protected AbstructFormUseValidateProperty()
            : base()
        {
            // Every list starts empty and the index at 0, so a Now* getter called before any
            // AddUseData falls back to its default constant.
            ArrayUseTag = new System.Collections.ArrayList();

            ArrayUseTag = new System.Collections.ArrayList();
            ArrayMaximum = new System.Collections.ArrayList();
            ArrayMinimum = new System.Collections.ArrayList();
            ArrayStep = new System.Collections.ArrayList();
            ArrayDefault = new System.Collections.ArrayList();
            ArrayFormat = new System.Collections.ArrayList();
            ArrayTrackBarMax = new System.Collections.ArrayList();
            ArrayTrackBarBase = new System.Collections.ArrayList();
            ArrayPairControl = new System.Collections.ArrayList();
            ArrayStepParPitch = new System.Collections.ArrayList();
            iCurrentDataIndex = 0;
        }

        /// <summary>
        /// アクティブなノードを引き数にとる通常のコンストラクタ。
        /// </summary>
        public AbstructFormUseValidateProperty(Norvivex.Creator.Nodes.AbstractNode node)
            : base(node)
        {
            // Same initial state as the parameterless constructor; the lists are filled later by
            // AddUseData, AddPairControl and AddTrackBarMaxAndBase.
            ArrayUseTag = new System.Collections.ArrayList();
            ArrayMaximum = new System.Collections.ArrayList();
            ArrayMinimum = new System.Collections.ArrayList();
            ArrayStep = new System.Collections.ArrayList();
            ArrayDefault = new System.Collections.ArrayList();
            ArrayFormat = new System.Collections.ArrayList();
            ArrayTrackBarMax = new System.Collections.ArrayList();
            ArrayTrackBarBase = new System.Collections.ArrayList();
            ArrayPairControl = new System.Collections.ArrayList();
            ArrayStepParPitch = new System.Collections.ArrayList();
            iCurrentDataIndex = 0;
        }

        /// <summary>
        /// Pairs are symmetric: GetPair with either control returns the other. Registering the same
        /// control in two pairs makes GetPair return the earlier pair's partner.
        /// </summary>
        public void AddPairControl(Control First,Control Second)
        {
            PairControl tmpPairControl = new PairControl();
            tmpPairControl.SetControl(First, Second);
            ArrayPairControl.Add(tmpPairControl);
        }

        /// <summary>
        /// Returns the partner from the first registered pair that contains Target by reference, or
        /// null when Target is unpaired.
        /// </summary>
        public Control GetPair(Control Target)
        {
            foreach (PairControl tmpPair in ArrayPairControl)
            {
                Control tmpControl = tmpPair.GetPair(Target);
                if (tmpControl != null)
                {
                    return tmpControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Track-bar maximum and base go into their own lists by call order, so their index lines
        /// up with a property's ArrayUseTag row only if this is called in the same order as
        /// AddUseData.
        /// </summary>
        public void AddTrackBarMaxAndBase(double dMax, double dBase,double dStep, TrackBar Target)
        {
            ArrayTrackBarMax.Add(dMax);
            ArrayTrackBarBase.Add(dBase);
            // The bar always starts at 0, which GetTrackBarValue reads as the property minimum.
            // Maximum and SmallChange are truncated to int, so a step of 0.5 becomes 0.
            Target.Minimum = 0;
            Target.Maximum =(int)dMax;
            Target.SmallChange =(int) dStep;
        }

        /// <summary>
        /// Holds two controls so either one can be used to look up the other.
        /// </summary>
        private class PairControl
        {
            private Control m_First = null;
            private Control m_Second = null;
            public PairControl()
            {
                m_First = null;
                m_Second = null;
            }
            public PairControl(Control First, Control Second)
            {
                m_First = First;
                m_Second = Second;
            }
            public void SetControl(Control First, Control Second)
            {
                m_First = First;
                m_Second = Second;
            }

            /// <summary>
            /// Matches by reference identity, not Equals, so only the same control instances match.
            /// </summary>
            public Control GetPair(Control Target)
            {
                if (ReferenceEquals(Target, m_First))
                {
                    return m_Second;
                }
                else if (ReferenceEquals(Target, m_Second))
                {
                    return m_First;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The Now* getters read the row selected by iCurrentDataIndex. When that index is out of
        /// range, or the stored value has the wrong type, they reset the index to 0 and return the
        /// matching default constant. A failed lookup therefore also shifts the row seen by later
        /// getters.
        /// </summary>
        public virtual double NowStepPerPitch()
        {
            try
            {
                return (double)ArrayStepParPitch[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentStepPerPitch;
            }
        }

        public virtual double NowTrackBarMaximum()
        {
            try
            {
                return (double)ArrayTrackBarMax[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentTrackBarMax;
            }
        }
        public virtual double NowTrackBarBase()
        {
            try
            {
                return (double)ArrayTrackBarBase[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentTrackBarBase;
            }
        }
        /// <summary>
        /// With the defaults, maximum 12 maps to track-bar position 12 * 2 + 121 = 145, which is
        /// exactly dTrackBarStepMaximum.
        /// </summary>
        public virtual double NowMaximum()
        {
            try
            {
                return (double)ArrayMaximum[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentMaximum;
            }
        }
        public virtual double NowMinimum()
        {
            try
            {
                return (double)ArrayMinimum[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentMinimum;
            }
        }
        public virtual double NowDefault()
        {
            try
            {
                return (double)ArrayDefault[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentDefault;
            }
        }
        public virtual double NowStep()
        {
            try
            {
                return (double)ArrayStep[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return dDefaultCurrentStep;
            }
        }
        public virtual string NowFormat()
        {
            try
            {
                return (string)ArrayFormat[iCurrentDataIndex];
            }
            catch (Exception)
            {
                iCurrentDataIndex = 0;
                return strDefaultCurrentFormat;
            }
        }


        #region デリゲートメソッド実装


        /// <summary>
        /// プロパティウィンドウから呼び出されるメソッド<para/>
        /// X座標、Y座標等のコントロールの値を更新する
        /// </summary>
        /// <param name="strPropertyName"></param>
        public override void UpdatefromPropertyValue(string strPropertyName)
        {
            // Behaves like the base method: only direct children whose string Tag equals the name
            // are refreshed from the node.
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                if (ctrl != null)
                {
                    if (ctrl.Tag is string)
                    {
                        if (ctrl.Tag.ToString() == strPropertyName)
                        {
                            SetControlValue(ctrl, ctrl.Tag.ToString(), node[ctrl.Tag.ToString()]);
                        }
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Registers the tag with the default of 2 positions per unit, that is a 0.5 grid.
        /// </summary>
        protected void AddUseData(string strData)
        {
            AddUseData(strData, dDefaultCurrentStepPerPitch);
        }
        /// <summary>
        /// 使うデータを設定する。
        /// </summary>
        /// <param name="strData">XMLコンフィグファイルから参照する所属先</param>
        protected void AddUseData(string strData,double dStepPerPitch)
        {
            // Every list gets exactly one entry per call, from the config on success or from the
            // constants otherwise, so the lists stay the same length as ArrayUseTag.
            double dMaximum = 0;
            double dMinimum = 0;
            double dStep = 0;
            double dDefault = 0;
            string strFormat = null;
            // Duplicate tags are appended again, but lookups stop at the first matching row.
            ArrayUseTag.Add(strData);
            if (SetDataInfofromPropertyConfig(strData, ref dMaximum, ref dMinimum, ref dStep, ref dDefault, ref strFormat))
            {
                ArrayMaximum.Add(dMaximum);
                ArrayMinimum.Add(dMinimum);
                ArrayStep.Add(dStep);
                ArrayDefault.Add(dDefault);
                ArrayFormat.Add(strFormat);

                ArrayStepParPitch.Add(dStepPerPitch);
            }
            else
            {
                ArrayMaximum.Add(dDefaultCurrentMaximum);
                ArrayMinimum.Add(dDefaultCurrentMinimum);
                ArrayStep.Add(dDefaultCurrentStep);
                ArrayDefault.Add(dDefaultCurrentDefault);
                ArrayFormat.Add(strDefaultCurrentFormat);

                ArrayStepParPitch.Add(dStepPerPitch);
            }
        }

        /// <summary>
        /// Returns the first registered tag that starts with the given name, so "Gain" would match
        /// a registered "GainLeft". Returns -1 when nothing matches.
        /// </summary>
        protected int GetTargetIndexintArraUseTag(string strPropertyName)
        {

            int i = 0;
            foreach (string strTemp in ArrayUseTag)
            {
                if (strTemp.StartsWith(strPropertyName))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// An unknown property falls back to row 0, so it is converted with the first registered
        /// property's limits, not with the default constants.
        /// </summary>
        protected void UpdateCurrentIndex(string strPropertyName)
        {
            int iIndex = GetTargetIndexintArraUseTag(strPropertyName);
            if (iIndex < 0)
            {
                iIndex = 0;
            }
            iCurrentDataIndex = iIndex;
        }

        protected PropertyConfig GetTargetPropertyConfig(string strPropertyName)
        {
            return node.GetPropertyConfig(node.ActiveBankName, strPropertyName);
        }

        /// <summary>
        /// Returns false only when the config lookup throws or yields null. Once a config exists it
        /// returns true, and each field that fails to parse falls back to its own default constant.
        /// </summary>
        protected bool SetDataInfofromPropertyConfig(string strPropertyName, ref double dMaximum, ref double dMinimum, ref double dStep, ref double dDefault, ref string strFormat)
        {
            PropertyConfig Config;
            try
            {
                Config = GetTargetPropertyConfig(strPropertyName);
            }
            catch (Exception)
            {
                return false;
            }
            if (Config == null)
            {
                return false;
            }
            try
            {
                // double.Parse uses the current culture; a null or non-numeric MaxValue falls back
                // to 12.
                dMaximum = double.Parse(Config.MaxValue);
            }
            catch (Exception)
            {
                dMaximum = dDefaultCurrentMaximum;
            }
            try
            {
                dMinimum = double.Parse(Config.MinValue);
            }
            catch (Exception)
            {
                dMinimum = dDefaultCurrentMinimum;
            }
            try
            {
                dStep = double.Parse(Config.ValueStep);
            }
            catch (Exception)
            {
                dStep = dDefaultCurrentStep;
            }
            try
            {
                dDefault = double.Parse(Config.DefaultValue);
            }
            catch (Exception)
            {
                dDefault = dDefaultCurrentDefault;
            }
            try
            {
                // Builds a composite-format string from ValueFormat: 'N' characters after the
                // first '.' count as decimals. For example "NNN.NN" gives "{0:f2}" and "NN" gives
                // "{0:f0}". Characters other than 'N' and '.' are ignored.
                strFormat = "{0:";
                int i;
                int iNCount = 0;
                int iDecimalPlaceCount = 0;
                bool bIsTherePeriod = false;
                for (i = 0; i < Config.ValueFormat.Length; i++)
                {
                    if (Config.ValueFormat[i] == 'N')
                    {
                        if (!bIsTherePeriod)
                        {
                            iNCount++;
                        }
                        else if (bIsTherePeriod == true)
                        {
                        	iDecimalPlaceCount++;
                        }
                    }
                    else if (Config.ValueFormat[i] == '.')
                    {
                        bIsTherePeriod = true;
                    }
                }
                string strTemp = string.Format("f{0}", iDecimalPlaceCount);
                strFormat += strTemp;
                strFormat += "}";
            }
            catch (Exception)
            {
                // A null ValueFormat throws on Length and lands here, giving the default "{0:f1}".
                strFormat = strDefaultCurrentFormat;
            }
            return true;
        }

        /// <summary>
        /// 入力として小数値を擬似整数値に置き換える。
        /// </summary>
        /// <param name="dData">入力</param>
        /// <returns>出力</returns>
        protected double RoundbyStepPerPitch(double dData)
        {
            // Truncates toward zero to a multiple of 1 / NowStepPerPitch(). It scales by a power
            // of ten so the grid becomes whole numbers, then does integer division and
            // multiplication. With StepPerPitch 2 the grid is 0.5: 3.27 becomes 3.0, 3.5 stays
            // 3.5, and -3.27 becomes -3.0.
            double  dTemp;
            double dThreshold = 1 / NowStepPerPitch();
 
            // Thresholdの最後の桁だけ抜き取る
            double d2 = 10;
            // Takes the fractional part of the grid size (0.5 for a 0.5 grid). The loop finds d2,
            // ten times the power of ten needed to clear it: 0.5 gives d2 = 100, d3 = 0.1. A whole
            // grid such as 1 skips the loop, leaving d2 = 10.
            int i = (int)dThreshold;
            double d3 = i;
            double d4 = (dThreshold - d3);
  
            d3 = 1.0;
            d2 = 10.0;
            while (d4 <= d3 && d4 > 0)
            {
                d3 /= 10;
                d2 *= 10;
            }
            // Tracing 3.27 on a 0.5 grid: dTemp = 327, threshold = 50, and the bias becomes 0.001
            // * 5 = 0.005.
            dTemp = dData;
            dTemp *= d2;
            dThreshold *= d2;
            d3 /= 100;
            // The bias points away from zero so a scaled product sitting just under a whole
            // number, such as 349.9999 for 3.5, still truncates to that number.
            if (dTemp < 0)
            {
                d3 *= -5;
            }
            else
            {
                d3 *= 5;
            }
            dTemp += d3;
            // long division truncates toward zero: 327.005 gives 327, 327 / 50 = 6, 6 * 50 = 300,
            // 300 / 100 = 3.0. Negative values mirror this.
            long l = (long)dTemp;
            long l2 = (long)dThreshold;
            l /= l2;
            l *= l2;
            dTemp = l;
            dTemp /= d2;
            return dTemp;
        }

        /// <summary>
        /// 任意のtagの持つ文字列がこのクラスに保持されたものか判断する。
        /// </summary>
        /// <param name="strTagName"></param>
        /// <returns></returns>
        public bool IsValidTagName(string strTagName)
        {
            // The test runs the opposite way to GetTargetIndexintArraUseTag: here the control's
            // tag must start with a registered entry, so a tag "GainLeft" is valid when "Gain" is
            // registered.
            foreach (string strTemp in ArrayUseTag)
            {
                if (strTagName.StartsWith(strTemp))
                {
                    return true;
                }
            }
            return false;
        }
        

        /// <summary>
        /// 小数点桁数指定
        /// </summary>
        /// <param name="dData"></param>
        /// <param name="iPlaceCount"></param>
        /// <returns></returns>
        public virtual double RoundDecimalPointDouble(double dData, int iPlaceCount)
        {
            // dThreshold is 10^iPlaceCount for counts of 1 or more; 0 or negative counts also give
            // 10. Convert.ToInt32 rounds to nearest with ties to even and throws OverflowException
            // outside the int range. Example: 1.26 with 1 place gives 12.6, then 13, then 1.3.
            double dTemp;
            double dThreshold = 10;
            int i = iPlaceCount;
            for(;i>1;i--)
            {
                dThreshold *= 10;
            }
            dTemp = dData;
            dTemp *= dThreshold;
            int i2 = Convert.ToInt32(dTemp);
            dTemp = i2;
            dTemp /= dThreshold;
            return dTemp;
        }

        /// <summary>
        /// Stringを指定settingに基づいた有効なデータに変換する。
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public virtual string ConvertStringtoValidString(string strData)
        {
            // The "-∞" sentinel passes through unchanged; every other string is parsed and
            // normalised under the current row's limits.
            if (strData != strMinimum)
            {
                double dData;
                try
                {
                    dData = double.Parse(strData);
                }
                catch (Exception)
                {
                    // Unparseable text, including an empty string, is replaced by the property
                    // default (0 with the constants).
                    dData = NowDefault();
                }
                // Exactly the minimum becomes "-∞" when the minimum is the -999 sentinel;
                // otherwise it is the formatted minimum, e.g. "-10.0".
                if (dData == NowMinimum())
                {
                    if (NowMinimum() == dDBMinimum)
                    {
                        return strMinimum;
                    }
                    else
                    {
                        return string.Format(NowFormat(), NowMinimum());
                    }
                }
                else
                {
                    // With the -999 sentinel, inputs between -999 and -60 are pulled up to -60,
                    // except exactly -60.5, which becomes "-∞". With defaults, "-70" gives "-60.0"
                    // and "-60.5" gives "-∞".
                    if (NowMinimum() == dDBMinimum)
                    {
                        if ((dData < dDummyBorder) && (dData > NowMinimum()))
                        {
                            if (dData == dTrickBorder)
                            {
                                return strMinimum;
                            }
                            else
                            {
                                dData = dDummyBorder;
                            }
                        }
                    }
                    // Remaining values are snapped to the step grid and clamped, e.g. "20" with
                    // maximum 12 gives "12.0".
                    return ConvertDoubletoValidString(dData);
                }
            }
            else
            {
                return strData;
            }
        }

        /// <summary>
        /// DoubleをsettingのMAXから最小値に丸めた、Stringに変換する。
        /// </summary>
        /// <param name="dData"></param>
        /// <returns></returns>
        public virtual string ConvertDoubletoValidString(double dData)
        {
            // Rounding happens before the range checks, so the sentinel tests see the snapped
            // value. On a 0.5 grid -60.5 survives and maps to "-∞"; on a whole grid it truncates
            // to -60 first.
            dData = RoundbyStepPerPitch(dData);
            string strReturn;
            // Values at or above the maximum are shown as the formatted maximum.
            if (dData >= NowMaximum())
            {
                strReturn = string.Format(NowFormat(), NowMaximum());
            }
            else if (dData < NowMinimum())
            {
                // Values below the minimum become "-∞" under the -999 sentinel, otherwise the
                // formatted minimum.
                if (NowMinimum() == dDBMinimum)
                {
                    strReturn = strMinimum;
                }
                else
                {
                    strReturn = string.Format(NowFormat(), NowMinimum());
                }
            }
            else
            {
                if (NowMinimum() == dDBMinimum)
                {
                    if ((dData < dDummyBorder) && (dData > NowMinimum()))
                    {
                        if (dData == dTrickBorder)
                        {
                            return strMinimum;
                        }
                        else
                        {
                            dData = dDummyBorder;
                        }
                    }
                }
                // NowFormat supplies the shape, e.g. "{0:f1}" turns 3.5 into "3.5" and 3 into
                // "3.0".
                strReturn = string.Format(NowFormat(), dData);
            }
            return strReturn;
        }

        /// <summary>
        /// StringをsettingのMAXから最小値に丸めたDoubleに変換する。
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public virtual double ConvertStringtoValidDouble(string strData)
        {
            // Normalises first, then maps "-∞" to -999 and parses anything else, clamping it again
            // to [minimum, maximum]. With defaults, "20" gives 12.0 and "-60.5" gives -999.
            strData = ConvertStringtoValidString(strData);
            double dTemp;
            if (strData == strMinimum)
            {
                dTemp = dDBMinimum;
            }
            else
            {
                try
                {
                    dTemp = double.Parse(strData);
                }
                catch (Exception)
                {
                    dTemp = NowDefault();
                }
                if (dTemp >= NowMaximum())
                {
                    dTemp = NowMaximum();
                }
                else if (dTemp < NowMinimum())
                {
                    dTemp = NowMinimum();
                }
            }
            return dTemp;
        }

        /// <summary>
        /// Reformats every top-level TextBox from its node value and moves a paired TrackBar to
        /// match. The TextBox's Tag and node entry must exist, and its pair, if any, must be a
        /// TrackBar for the cast.
        /// </summary>
        public void UpdateUsePropertyCheckedTrackBar()
        {
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                if (ctrl is System.Windows.Forms.TextBox)
                {
    

                    // update curren index
                    UpdateCurrentIndex(ctrl.Tag.ToString());

                    // The index is set first so the conversion uses this TextBox's limits.
                    ctrl.Text = ConvertStringtoValidString(node[ctrl.Tag.ToString()].ToString());

                    // テキストボックスを有効なデータに直す。
                    TrackBar tmpPair = (TrackBar)GetPair(ctrl);
                    if(tmpPair !=null)
                    { 
                        SetTrackBarValue(tmpPair, ConvertStringtoValidString(ctrl.Text), 1);
                    }
                }
            }
        }
        #region イベント

        /// <summary>
        /// テキストボックスにキーアップとフォーカス消失のイベントを登録する
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Only TextBoxes with a string Tag get the Enter and focus-loss normalisation; other
            // controls are left to the base handlers.
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                if (ctrl.Tag is string)
                {
                    if (ctrl is System.Windows.Forms.TextBox)
                    {
                        ctrl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ui_KeyUp);
                        ctrl.LostFocus += new EventHandler(this.ui_LostFocus);
                    }
                }
            }
        }
        /// <summary>
        /// Entarキーの応答を有効にして、データ丸めを行うようにする。
        /// </summary>
        /// <param name="sender">送信先</param>
        /// <param name="e">キー情報</param>
        protected override void ui_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // 引数のsenderに呼び出し側のコントロールを得る 
            if (!Equals(sender))
            {
                // On Enter, the typed text is normalised under the sender's limits and written
                // back through SetControlValue, which also moves a paired TrackBar. The cast
                // assumes the sender is a TextBox, which holds for the controls wired in
                // Initialize.
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
                {
                    UpdateCurrentIndex(((System.Windows.Forms.Control)sender).Tag.ToString());
                    SetControlValue((System.Windows.Forms.Control)sender,
                        ((System.Windows.Forms.Control)sender).Tag.ToString(),
                        ConvertStringtoValidString(
                        ((TextBox)sender).Text));
                }
            }
            // The base handler then runs the Escape handling and the Enter-to-Control_LostFocus
            // commit.
            base.ui_KeyUp(sender, e);
        }
        /// <summary>
        /// コントロールのうち、FocusがLostした時のイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        void ui_LostFocus(object sender, EventArgs e)
        {

            // Leaving a TextBox normalises its text the same way Enter does, so the shown value is
            // always in range after focus moves.
            if (sender is System.Windows.Forms.TextBox)
            {
                UpdateCurrentIndex(((System.Windows.Forms.Control)sender).Tag.ToString());
                SetControlValue((Control)sender,
                    ((Control)sender).Tag.ToString(),
                    ConvertStringtoValidString(((TextBox)sender).Text));
            }



        }
        #endregion

        /// <summary>
        /// コールしたコントロールに正常なテキストのみ、Textボックスを更新するメソッド
        /// </summary>
        /// <param name="CallControl">コントロール</param>
        /// <param name="strData">Textボックスに指定するText文字列</param>
        protected virtual void SetTextForTargetTextBox(Control CallControl, string strData)
        {
            try
            {
                // The conversion acts as a gate: if it throws, the TextBox keeps its old text.
                ConvertStringtoValidDouble(strData);
                if (CallControl is TextBox)
                {
                    ((TextBox)CallControl).Text = strData;
                }
            }
            catch (Exception)
            {
          
            }
        }

        /// <summary>
        /// 更新指示から派生した、有効データの取得
        /// </summary>
        /// <param name="control">送信する制御対象のコントロール( Tag属性から得る )</param>
        /// <param name="propName">送信する制御対象の属性値( Tag属性から得る )</param>
        /// <param name="val">実際の値</param>
        protected override void SetControlValue(Control control, string propName, object val)
        {
            if (control is TextBox)
            {
                // update curren index
                UpdateCurrentIndex(control.Tag.ToString());
                // The TextBox is always normalised; a paired TrackBar then follows, and an
                // unpaired TextBox is also handed to the base implementation.
                SetTextForTargetTextBox(control, ConvertStringtoValidString(val.ToString()));
                TextBox tmpTextBox = (TextBox)control;
                Control tmpControl = GetPair(tmpTextBox);
                if (tmpControl == null)
                {
                    base.SetControlValue(control, propName, val);
                    return;
                }
                else if (tmpControl is TrackBar)
                {
                    // The TrackBar receives the raw value, which SetTrackBarValue normalises
                    // again.
                    SetTrackBarValue((TrackBar)tmpControl, val.ToString(),2);
                }
            }
            else if (control is TrackBar)
            {
                // update curren index
                UpdateCurrentIndex(control.Tag.ToString());
                SetTrackBarValue((TrackBar)control, val.ToString(), 1);
            }
            else
            {
                base.SetControlValue(control, propName, val);
            }
        }

        /// <summary>
        /// Inverts SetTrackBarValue: position 0 means the minimum (e.g. "-∞"); otherwise (position
        /// - base) / StepPerPitch. With defaults, 131 gives (131 - 121) / 2 = "5.0" and 145 gives
        /// "12.0".
        /// </summary>
        public string GetTrackBarValue(TrackBar bar, double dstep)
        {
            if (bar.Value == 0)
            {
                return ConvertDoubletoValidString(NowMinimum());
            }
            else
            {
                double tmpValue = bar.Value;
                tmpValue -= NowTrackBarBase();
                tmpValue /= (NowStepPerPitch());
                return string.Format(NowFormat(), tmpValue);
            }

        }

        /// <summary>
        /// trackbarに値を設定する
        /// </summary>
        /// <param name="bar">trackbar</param>
        /// <param name="val">string</param>
        public void SetTrackBarValue(TrackBar bar, string val,double propMax)
        {
            // update curren index
            UpdateCurrentIndex(bar.Tag.ToString());

            // Maps a value to a position: value * StepPerPitch + base, clamped to [0, track-bar
            // maximum]. With defaults, 5 gives 131, 12 gives 145, and -999 gives a negative number
            // that becomes 0.
            double tmpValue = ConvertStringtoValidDouble(val.ToString());
            tmpValue *= (NowStepPerPitch());
            tmpValue += NowTrackBarBase();
            if (tmpValue < 0)
            {
                tmpValue = 0;
            }
            else if (tmpValue > NowTrackBarMaximum())
            {
                tmpValue = NowTrackBarMaximum();
            }
            try
            {
                // The position is also passed through Tools.Limit with the bar's own Maximum and
                // Minimum before the int cast. A failure here leaves the bar unchanged.
                tmpValue = style.net.lib.Tools.Limit(tmpValue, bar.Maximum, bar.Minimum);
                bar.Value = (int)tmpValue;
            }
            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// 更新指示から派生した、有効データの取得
        /// </summary>
        /// <param name="control">送信する制御対象のコントロール( Tag属性から得る )</param>
        /// <returns>制御対象の値</returns>
        protected override object GetControlValue(Control control)
        {
            // Only registered tags are normalised; other controls use the base conversion. The Tag
            // must be non-null for ToString.
            if (IsValidTagName(control.Tag.ToString()))
            {
                // update curren index
                UpdateCurrentIndex(control.Tag.ToString());

                if (control is TrackBar)
                {
					return GetTrackBarValue((TrackBar)control, dDefaultCurrentStep);
                }
                else if (control is NumericUpDown)
                {
                    // NumericUpDown.Value is a decimal, converted to double, snapped and clamped,
                    // and returned as a formatted string.
                    return ConvertDoubletoValidString((double)((NumericUpDown)control).Value);
                }
                else if (control is TextBox)
                {
                    return ConvertStringtoValidString(((TextBox)control).Text);
                }
                else
                {
                    return base.GetControlValue(control);
                }
            }
            else
            {
                return base.GetControlValue(control);
            }
        }

        /// <summary>
        /// 更新指示から派生した、有効データの終点。
        /// </summary>
        /// <param name="node">コントロールがあるノード</param>
        /// <param name="args">イベントデータ</param>
        public override void OnValueChangeEvent(AbstractNode node, NodeEventArgs args)
        {
            // Refreshes the controls bound to the changed property from args.NewValue.
            // LastUpdateControl_AbstructFormUseValidateProperty records the control just
            // refreshed, and a registered control already recorded there is skipped on later
            // events.
            foreach (Control ctrl in Controls)
            {
                if (!ReferenceEquals(ctrl, LastUpdateControl_AbstructFormUseValidateProperty) || !IsValidTagName(ctrl.Tag.ToString()))
                {
                    // Only controls whose Tag equals the event's property name are touched.
                    if (ctrl.Tag is string && ctrl.Tag.ToString() == args.EventTarget.PropertyName)
                    {
                        if (IsValidTagName(ctrl.Tag.ToString()))
                        {
                            UpdateCurrentIndex(ctrl.Tag.ToString());
                            LastUpdateControl_AbstructFormUseValidateProperty = ctrl;
                            if (ctrl is TextBox)
                            {
                                SetTextForTargetTextBox(ctrl, ConvertStringtoValidString(args.NewValue.ToString()));
                                TextBox tmpTextBox = (TextBox)ctrl;
                                TrackBar tmpTrackBar = (TrackBar)GetPair(tmpTextBox);
                                if (tmpTrackBar != null)
                                {

                                    SetTrackBarValue(tmpTrackBar, ConvertStringtoValidString(args.NewValue.ToString()), 100);
                                }
                                // Returning here means only the first matching TextBox is
                                // refreshed, and SetControlValue below is not reached for it.
                                return;
                            }
                            else if (ctrl is TrackBar)
                            {
                                // args.NewValue is replaced in place by its normalised form,
                                // keeping a string as a string and a double as a double, before
                                // the control is set.
                                if (args.NewValue is string)
                                {
                                    args.NewValue = ConvertStringtoValidString(args.NewValue.ToString());
                                }
                                else if (args.NewValue is double)
                                {
                                    args.NewValue = ConvertStringtoValidDouble(args.NewValue.ToString());
                                }
                            }
                            else if (ctrl is NumericUpDown && args.NewValue is string)
                            {
                                args.NewValue = ConvertStringtoValidString(args.NewValue.ToString());
                            }
                        }

                        // Controls with unregistered tags are also recorded as the last updated
                        // control and set with the raw value.
                        LastUpdateControl_AbstructFormUseValidateProperty = ctrl;
                        SetControlValue(ctrl, args.EventTarget.PropertyName, args.NewValue);
                    }
                }
            }
        }
        /// <summary>
        /// 更新指示から派生した、有効データの読み込み
        /// </summary>
        /// <param name="sender">制御対象のコントロール</param>
        /// <param name="evt">アーギュメント</param>
        protected override void OnControlUpdate(object sender, EventArgs evt)
        {
            // The sender must be a Control whose Tag is the property name string; a non-string Tag
            // makes the cast throw before any handler below.
            Control ctrl = (Control)sender;
            string propname = (string)ctrl.Tag;

            if (IsValidTagName(ctrl.Tag.ToString()))
            {
                UpdateCurrentIndex(ctrl.Tag.ToString());
                try
                {
                    // The normalised value is written back using the node value's current type
                    // (string, double, int or decimal), so the stored type does not change. int
                    // conversion truncates, e.g. 3.5 becomes 3.
                    if (node[propname] is string)
                    {
                        node[propname] = ConvertStringtoValidString(GetControlValue(ctrl).ToString());
                    }
                    else if (node[propname] is double)
                    {
                        node[propname] = ConvertStringtoValidDouble(GetControlValue(ctrl).ToString());
                    }
                    else if (node[propname] is int)
                    {
                        node[propname] = (int)ConvertStringtoValidDouble(GetControlValue(ctrl).ToString());
                    }
                    else if (node[propname] is decimal)
                    {
                        node[propname] = (decimal)ConvertStringtoValidDouble(GetControlValue(ctrl).ToString());
                    }
                    //テキストボックスの正規化
                    UpdateCurrentIndex(ctrl.Tag.ToString());
                    // Writes the stored value back to the control so it shows the normalised form
                    // and a paired TrackBar follows.
                    SetControlValue((System.Windows.Forms.Control)sender,
                        ((System.Windows.Forms.Control)sender).Tag.ToString(),
                        ConvertStringtoValidString(
                        node[propname].ToString()));
                }
                catch (Exception)
                {
                }
            }
            else
            {

                // Unregistered controls store GetControlValue unchanged; exceptions are swallowed.
                try
                {
                    UpdateCurrentIndex(ctrl.Tag.ToString());
                    node[propname] = GetControlValue(ctrl);
                }
                catch (Exception)
                {
                }
            }

            // For combo boxes the node is snapshotted into a StorageBottle and compared with
            // m_MyBackUp, so a history entry is pushed only when the stored data differs from the
            // last snapshot held.
            if (ctrl is ComboBox)
            {
                StorageBottle TmpStorageBottle = new StorageBottle();

                TmpStorageBottle.Initialize(node);

                // While no snapshot is held, every combo-box update pushes history and returns
                // without storing the new snapshot.
                if (m_MyBackUp == null)
                {
                    AppMain.GetMainForm().PushNowData();
                    return;
                }
                if (!TmpStorageBottle.IsEqual(m_MyBackUp))
                {
                    AppMain.GetMainForm().PushNowData();
                    m_MyBackUp = TmpStorageBottle;
                }
            }
        }
    }
}
