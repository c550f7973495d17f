using Xunit;

namespace SCODIAC.Tests
{
    /// <summary>
    /// Each method opened from the chooser on the 1080 x 1920 display: icony 96, thirdx 48, halfy 48,
    /// the colour and width buttons at y 1728..1920.
    /// </summary>
    public class MethodTests : PhoneTest
    {
        [Fact]
        public void CobbsAngleOfTheTiltedUpperLine()
        {
            Open("M1");

            // Upper right handle (648,384) down 100: the upper line tilts atan(100/312) = 17.8°
            // against the level middle line.
            string screen = Run("drag 900 400 900 500");

            Assert.Contains("text \"highter-middle = 17.8°\"", screen);
            Assert.Contains("text \"middle-lower = 0°\"", screen);
        }

        /// <summary>Right lower edge marker down 96, then right upper marker down 48.</summary>
        string TiltVertebra() => Run("drag 900 800 900 896", "drag 900 400 900 448");

        [Fact]
        public void CernyRotationWhenTheRightSideIsTaller()
        {
            Open("M2");

            // Foot points (517,453) and (728,485) give b = (134.6 + 32.4) / 2 = 83.5; the right edge
            // s = √(432² + 66²) = 437.0 > z = 388.5: Th. = atan(83.5 / (s/2)) = 20.9°, L. = atan(83.5 / (3s/4)) = 14.3°.
            string screen = TiltVertebra();

            Assert.Contains("text \"Cerny Th. α = 20.9°\"", screen);
            Assert.Contains("text \"Cerny L. α = 14.3°\"", screen);
        }

        [Fact]
        public void CernyRotationUnderALevelUpperEdge()
        {
            Open("M2");

            // Left pedicle marker right 100 in the start layout: the foot points 532 and 648 lie 148
            // and 48 in from the anchors 384 and 696, b = 50; z = s = 384: Th. = atan(50 / 192) =
            // 14.6°, L. = atan(50 / 288) = 9.8°.
            string screen = Run("drag 400 1200 500 1200");

            Assert.Contains("text \"Cerny Th. α = 14.6°\"", screen);
            Assert.Contains("text \"Cerny L. α = 9.8°\"", screen);
        }

        [Fact]
        public void MethodRowChoosesStokesAtALevelPerdriolleOrCerny()
        {
            Open("M2");
            TiltVertebra();

            // St1 = 315.7, St2 = 134.6, St3 = 32.4: Stokes at L1 = atan(0.5 · 0.97 · (23.2 − 190.2) / (23.2 + 190.2)) = −20.8°.
            string stokes = Run("tap 300 1800", "tap 150 1600", "tap 150 620");
            // Perdriolle: 134.6 · 56.4 / 315.7 = 24.05 in the cubic gives 36.8°; less 5 % of St1, 32.8°.
            string perdriolle = Run("tap 300 1800", "tap 500 1600");
            string cerny = Run("tap 300 1800", "tap 900 1600");

            Assert.Contains("text \"Stokes.[L1] α = -20.8°\"", stokes);
            Assert.DoesNotContain("Cerny Th.", stokes);
            Assert.Contains("text \"Perdriolle Th. α = 36.8°\"", perdriolle);
            Assert.Contains("text \"Perdriolle L. α = 32.8°\"", perdriolle);
            Assert.DoesNotContain("Stokes.", perdriolle);
            Assert.Contains("text \"Cerny Th. α = 20.9°\"", cerny);
        }

        [Fact]
        public void PelvicRotationOnAnXray()
        {
            Open("M3");

            // Marker 2 right 60: gaps 276 and 216, atan((276 − 216) / (2 · 216)) = 7.9°.
            string screen = Run("drag 400 1600 460 1600");

            Assert.Contains("text \"rotation = 7.9°\"", screen);
        }

        [Fact]
        public void PotsiCountsTheAxillaHeightAsAPercentage()
        {
            Open("M4");

            // Right axilla marker down 100 over the trunk (1280 + 48) − (106 + 240) = 982:
            // 100 / 982 · 100 = 10.2 %, the only term that is not 0.
            string screen = Run("drag 950 680 950 780");

            Assert.Contains("text \"ATSI/POTSI = 10.2\"", screen);
        }

        [Fact]
        public void SagittalAnglesOfStolinsky()
        {
            Open("M5");

            // Marker 4 right 100 over a drop of 192: TKp = atan(100/192) = 27.5°; CIp = atan(96/312)
            // = 17.1° and HPp = 90° (markers 2 and 9 in one column) from the start.
            string screen = Run("drag 900 800 1000 800");

            Assert.Contains("text \"HPp=90°\"", screen);
            Assert.Contains("text \"CIp=17.1°\"", screen);
            Assert.Contains("text \"TKp=27.5°\"", screen);
            Assert.Contains("text \"LLp=0°\"", screen);
            Assert.Contains("text \"SSp=0°\"", screen);
        }

        [Fact]
        public void SwitchSidesMirrorsTheMarkers()
        {
            Open("M5");

            // Marker 4 moves from the right (648) to the left (144); dragging it out by 100 there
            // gives the same 27.5° as on the right.
            string screen = Run("tap 500 1880", "drag 144 800 44 800");

            Assert.Contains("text \"TKp=27.5°\"", screen);
        }

        [Fact]
        public void PelvicRotationOnAPhotograph()
        {
            Open("M6");

            // Marker 2 right 90: gaps 360 and 180, atan((360 − 180) / (2 · 180)) = 26.6°.
            string screen = Run("drag 520 1600 610 1600");

            Assert.Contains("text \"rotation = 26.6°\"", screen);
        }

        [Fact]
        public void MarkersOnEachOtherGiveNoRotation()
        {
            Open("M6");

            // Marker 1 onto marker 2: the gap of 0 takes the guard's 0, not atan(180/0) = 90°.
            string screen = Run("drag 520 1600 610 1600", "drag 250 1600 610 1600");

            Assert.Contains("text \"rotation = 0°\"", screen);
        }

        [Fact]
        public void CephalicIndexAndCvai()
        {
            Open("M7");

            // Widths 960 over 984 give 97.6; marker 2 right 100 makes the diagonals √(648² + 768²)
            // = 1004.9 and √(748² + 768²) = 1072.1: (1072.1 − 1004.9) / 1004.9 = 6.7 %.
            string screen = Run("drag 850 200 950 200");

            Assert.Contains("text \"Cephalic index = 97.6\"", screen);
            Assert.Contains("text \"CVAI = 6.7\"", screen);
        }

        [Fact]
        public void DiagonalOfNoLengthGivesNoCvai()
        {
            Open("M7");

            // Marker 4's point onto marker 1's (216,432): the diagonal 1-4 is 0 long.
            string screen = Run("drag 850 1400 202 632");

            Assert.Contains("text \"CVAI = 0\"", screen);
            Assert.Contains("text \"Cephalic index = 97.6\"", screen);
        }

        [Fact]
        public void CommonAnglesLeftAndRight()
        {
            Open("M8");

            // Upper left marker right 100: line 1 tilts atan(−100/283) = −19.5° against the
            // vertical line 3.
            string screen = Run("drag 250 95 350 95");

            Assert.Contains("text \"Left α = 19.5°\"", screen);
            Assert.Contains("text \"Right α = 0°\"", screen);
        }
    }
}
