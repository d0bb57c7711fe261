/*
 * Holds two plain data records with no behaviour of their own. One groups default test and view
 * selections with three integer limits. The other pairs a curve marker with a drawing style and a
 * flag, all set through its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Shapes;

namespace Privevex.Noah.CommonControls
{
    public class DefaultProperties
    {
        public SimpleTestType ActiveSimpleTestType;
        public ToneUnderlayTemplateType ToneUnderlayTemplate;
        public bool IsPureToneDualViewSelected;
        public bool IsSpeechGraphViewSelected;
        public ComplexTestType ActiveMeasurementComplexTestType;
        public int MaxYValue;
        public int MaxXValue;
        public int YStep;

    }

    public class CurveCurveMarkerInfo
    {
        public CurveMarkers marker;
        public CurveType DrawCurve = CurveType.Line;
        public bool ForcedRightCurveLineSame;
        /// <summary>
        /// The only constructor always assigns DrawCurve, so the field initializer never decides
        /// the result. Omitting dc yields CurveType.Line, and omitting frs yields false.
        /// </summary>
        public CurveCurveMarkerInfo(CurveMarkers cm, CurveType dc = CurveType.Line, bool frs = false)
        {
            this.marker = cm;
            this.DrawCurve = dc;
            this.ForcedRightCurveLineSame = frs;
        }
    }
}
