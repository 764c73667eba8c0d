/*
 * Drives the scanner service's tag rules through the shared running program, one rule per test, by
 * scanning tag numbers at made-up or real locations and comparing the result codes in order. The
 * Tags overloads can change the active flight, such as its state, loading mode or flight number,
 * before the scans. Unconfirmed refusals leave bags untouched, so most tests only compare codes.
 * Tests whose scans are accepted wait for the message queue to empty and for the server's copy to
 * be merged back before asserting on bag state. The last two tests cut the server off first, so
 * accepted scans stay queued while the test looks at them.
 */
using System;
using System.Linq;
using Xunit;
using Mode = MiveTo.ScannerService.FlightModeEnum;
using R = MiveTo.ScannerService.ProcessTageResultEnum;

namespace MiveTo.Tests
{
    /// <summary>
    /// ProcessTag's rules. A location that is full (MaxCount 0) refuses last of all, so
    /// ToManyBagsForLocation there ("Passed") shows a bag passed every earlier rule, and nothing
    /// changes. Seed flight KL1234: 74123401 Y, no exception code, LoadAllowed; 74123402 C, CRW;
    /// 74123403 F, PRI,RSH; 74123404 transfer to YYZ; 74123405 Loaded at 1; 74123406 C, Loaded
    /// at 3; 74123407 RequestUnload; 74123408 Unloaded.
    /// </summary>
    [Collection("App")]
    public class ProcessTagRuleTests
    {
        private const R Passed = R.ToManyBagsForLocation;
        /// <summary>
        /// One program instance is shared by every class in the "App" collection. xUnit runs a
        /// collection's tests one after another, so whatever a test leaves behind, such as a loaded
        /// bag or a logged-in user, is seen by later tests.
        /// </summary>
        private readonly AppFixture app = AppFixture.App;

        /// <summary>
        /// The defaults, Mixed with no subtype and no classes, let every valid bag through those
        /// rules. Only MaxCount 0 refuses it, so a test changes just the one argument it is about.
        /// </summary>
        private static BELVERIXLocationData Full(BaggageTypeEnum type = BaggageTypeEnum.Mixed, string subType = null, string classes = null)
        {
            return new BELVERIXLocationData { Id = 900, BaggageType = type, BaggageSubType = subType, Classes = classes, MaxCount = 0 };
        }

        /// <summary>
        /// A Mixed location with a real id, for tests where the bag's current location matters.
        /// MaxCount stays null unless the test gives a capacity.
        /// </summary>
        private static BELVERIXLocationData At(int id, short? maxCount = null)
        {
            return new BELVERIXLocationData { Id = id, BaggageType = BaggageTypeEnum.Mixed, MaxCount = maxCount };
        }

        /// <summary>
        /// Scans every tag at the location, unconfirmed and without changing the flight. The
        /// results come back in tag order, so whole arrays can be compared.
        /// </summary>
        private R[] Tags(BELVERIXLocationData at, params string[] tags)
        {
            return app.ProcessTags(at, null, false, tags);
        }

        /// <summary>
        /// The change runs on the service's active flight data, and its effect is already in place
        /// for the scans. Closing the flight this way makes the next scan return FlightClosed.
        /// </summary>
        private R[] Tags(BELVERIXLocationData at, Action<BELVERIXFlightData> change, params string[] tags)
        {
            return app.ProcessTags(at, () => change(app.Service.ActiveFlightData), false, tags);
        }

        /// <summary>
        /// A null location scans with no location selected. confirmed true answers a confirmation
        /// result such as ConfirmMoveLocation or ConfirmSecurityCheck with yes, so the scan is
        /// carried out.
        /// </summary>
        private R Tag(string tag, BELVERIXLocationData at = null, bool confirmed = false)
        {
            return app.ProcessTags(at, null, confirmed, tag)[0];
        }

        /// <summary>
        /// Reads the service's bag on the UI thread by its ten-digit, zero-padded tag. Single
        /// throws if the tag is listed twice or not at all, so a duplicate entry fails the test
        /// here.
        /// </summary>
        private BELVERIXBagData Bag(string tagNr)
        {
            return app.Ui(() => app.Service.Bags.Single(b => b.TagNr == tagNr));
        }

        /// <summary>After an accepted scan: sent, and the server's copy merged back.</summary>
        private void WaitUntilSent(Func<bool> merged)
        {
            // An empty queue only means the message went out. The merged check waits until the
            // server's answer is applied locally, for up to 25 seconds.
            app.WaitFor(() => app.Service.MsgQueueCount == 0 && merged(), 25000);
        }

        /// <summary>
        /// Scans on KL1001 (loads all tags) while the server is out of reach, so nothing sent
        /// comes back between them; afterwards the server is back and the queue sent.
        /// </summary>
        private void OnKL1001WithTheServerAway(Action scans)
        {
            app.Activate("KL1001", Mode.Load);
            // Drains whatever earlier tests queued, so only this test's scans are waiting while
            // the server is unreachable.
            app.WaitFor(() => app.Service.MsgQueueCount == 0, 25000);
            // Points the service at a host where nothing answers, so accepted scans stay in the
            // queue and nothing merges back between them.
            app.Ui(() => app.Service.HostUrl = "https://localhost:9/");
            try
            {
                scans();
            }
            finally
            {
                // Done in finally, so a failing assert inside scans still reconnects the service.
                // Otherwise every later test in the collection would run against no server.
                app.Ui(() => app.Service.HostUrl = app.HostUrl);
                app.WaitFor(() => app.Service.MsgQueueCount == 0, 25000);
            }
        }

        [Fact]
        public void TagsAreOneToTenDigitsPaddedWithZerosOnTheLeft()
        {
            app.Activate("KL1234", Mode.Load);
            // "00741234010" has eleven digits, "" none and "7412340A" a letter, so all three are
            // invalid. "74123401" is padded to "0074123401", the same bag as the second tag, and
            // both pass. "4123401" becomes "0004123401", which no bag of the flight has, so it
            // gets TagNotFound.
            Assert.Equal(new[] { R.InvalidTagNumber, R.InvalidTagNumber, R.InvalidTagNumber, Passed, Passed, R.TagNotFound },
                Tags(Full(), "00741234010", "", "7412340A", "74123401", "0074123401", "4123401"));
        }

        [Fact]
        public void OnlyOpenFlightsTakeScans()
        {
            app.Activate("KL1777", Mode.Load);
            Assert.Equal(R.FlightClosed, Tag("74177701"));
            app.Activate("KL1234", Mode.Load);
            // Closed and Departed give FlightClosed and None gives FlightNotOpen, while
            // ReadyToClose still takes scans just as Open does.
            Func<FlightStateEnum, R> inState = state => Tags(Full(), f => f.State = state, "74123401")[0];
            Assert.Equal(new[] { R.FlightClosed, R.FlightClosed, R.FlightNotOpen, Passed, Passed },
                new[] { FlightStateEnum.Closed, FlightStateEnum.Departed, FlightStateEnum.None, FlightStateEnum.ReadyToClose, FlightStateEnum.Open }.Select(inState).ToArray());
        }

        [Fact]
        public void TheLoadingModeDecidesWhichBagsMayBeLoaded()
        {
            app.Activate("KL1234", Mode.Load);
            string[] tags = { "74123402", "74123405", "74123408", "74123407", "74123499" };
            // Per tag: C bag and bag Loaded at 1 pass; an Unloaded bag is not allowed; a
            // RequestUnload bag must be offloaded; 74123499 is unknown to the flight.
            R[] allowedOrLoaded = { Passed, Passed, R.TagNotAllowed, R.BagMustBeOffloaded, R.TagNotFound };
            Assert.Equal(allowedOrLoaded, Tags(Full(), tags));
            Assert.Equal(allowedOrLoaded, Tags(Full(), f => f.LoadingMode = FlightLoadingModeEnum.ExtaSecure, tags));
            // LoadAll takes any bag, an unknown tag as a new one.
            Assert.Equal(new[] { Passed, Passed, Passed, Passed, Passed }, Tags(Full(), f => f.LoadingMode = FlightLoadingModeEnum.LoadAll, tags));
            // The unknown tag passed under LoadAll but was then refused for capacity, and a
            // refused scan adds no new bag to the list.
            Assert.DoesNotContain(app.Ui(() => app.Service.Bags.ToArray()), b => b.TagNr == "0074123499");
        }

        [Fact]
        public void TransferLocationsTakeOnlyTransferBagsAndTerminatingOnesNone()
        {
            app.Activate("KL1234", Mode.Load);
            // 74123401 is not a transfer bag and 74123404 is, so each restricted location refuses
            // the other kind, and Mixed refuses neither.
            Assert.Equal(new[] { R.OnlyTransferAllowed, Passed }, Tags(Full(BaggageTypeEnum.Transfer), "74123401", "74123404"));
            Assert.Equal(new[] { Passed, R.TransferNotAllowed }, Tags(Full(BaggageTypeEnum.Terminating), "74123401", "74123404"));
            Assert.Equal(new[] { Passed, Passed }, Tags(Full(BaggageTypeEnum.Mixed), "74123401", "74123404"));
        }

        [Fact]
        public void ASubtypeLocationTakesBagsWithTheExceptionCodeOfItsRule()
        {
            // The rule "KL:CREW=CRW,RUSH=RSH|PRIO=PRI"; the bags have no code, CRW, and PRI,RSH.
            app.Activate("KL1234", Mode.Load);
            string[] tags = { "74123401", "74123402", "74123403" };
            const R No = R.TagNotAllowedAtLocation;
            Assert.Equal(new[] { No, Passed, No }, Tags(Full(subType: "CREW"), tags));
            // "rush hour" behaves as the RUSH rule: only the bag carrying RSH passes. "VIP" has no
            // rule, so it restricts nothing.
            Assert.Equal(new[] { No, No, Passed }, Tags(Full(subType: "rush hour"), tags));
            Assert.Equal(new[] { No, No, Passed }, Tags(Full(subType: "PRIO"), tags));
            Assert.Equal(new[] { Passed, Passed, Passed }, Tags(Full(subType: "VIP"), tags));
            // A new bag on a LoadAll flight has no exception data: judged like one with no code.
            Assert.Equal(No, Tags(Full(subType: "CREW"), f => f.LoadingMode = FlightLoadingModeEnum.LoadAll, "74123497")[0]);
            // The KL rules hold for KL flights only; PRIO's for every carrier.
            Assert.Equal(new[] { Passed, Passed, Passed }, Tags(Full(subType: "CREW"), f => f.Flight = "HV1234", tags));
            // On a flight of another carrier, CREW no longer filters, while PRIO still takes only
            // the PRI bag.
            Assert.Equal(new[] { No, No, Passed }, Tags(Full(subType: "PRIO"), f => f.Flight = "HV1234", tags));
        }

        [Fact]
        public void ALocationTakesItsClassesUpToItsCapacity()
        {
            app.Activate("KL1234", Mode.Load);
            // Lower-case "cf" still takes the C and F bags and refuses the Y bag, so classes match
            // regardless of case.
            Assert.Equal(new[] { R.TagClassNotAllowed, Passed, Passed }, Tags(Full(classes: "cf"), "74123401", "74123402", "74123403"));
            // A new bag on a LoadAll flight has no class.
            Assert.Equal(R.TagClassNotAllowed, Tags(Full(classes: "CF"), f => f.LoadingMode = FlightLoadingModeEnum.LoadAll, "74123498")[0]);
            // Sets the capacity of location 3 to exactly its current count of loaded bags. At that
            // count the scan is refused for capacity. With one place more, the scan gets past the
            // capacity check to BagAlreadyLoaded, since 74123406 is loaded at 3.
            short loaded = app.Ui(() => (short)app.Service.Bags.Count(b => b.State == BagStateEnum.Loaded && b.LocationId == 3));
            Assert.Equal(R.ToManyBagsForLocation, Tag("74123406", At(3, loaded)));
            Assert.Equal(R.BagAlreadyLoaded, Tag("74123406", At(3, (short)(loaded + 1))));
        }

        [Fact]
        public void ALoadedBagIsAlreadyLoadedWhereItIsAndMovesOnlyWhenConfirmed()
        {
            app.Activate("KL1234", Mode.Load);
            BELVERIXLocationData three = app.Ui(() => app.Service.Locations.Single(l => l.Id == 3));
            BELVERIXBagData bag = Bag("0074123403");
            Assert.Equal(R.OkToLoad, Tag("74123403"));
            WaitUntilSent(() => bag.State == BagStateEnum.Loaded);
            // A second scan with no location finds the bag loaded right where it is.
            Assert.Equal(R.BagAlreadyLoaded, Tag("74123403"));
            Assert.Equal(R.ConfirmMoveLocation, Tag("74123403", three));
            // Asking for confirmation moves nothing, and the bag keeps no location.
            Assert.Null(bag.LocationId);
            Assert.Equal(R.OkMovedLocation, Tag("74123403", three, true));
            WaitUntilSent(() => bag.LocationId == 3);
            // Once the server's copy says 3, scanning at 3 again is a scan where the bag already
            // is.
            Assert.Equal(R.BagAlreadyLoaded, Tag("74123403", three));
        }

        [Fact]
        public void TransferBagsNotFromASafeCityNeedASecurityCheckOnExtraSecureFlights()
        {
            app.Activate("HV5678", Mode.Load);
            // Transfer bags from a city not safe, and not known to be.
            Assert.Equal(new[] { R.ConfirmSecurityCheck, R.ConfirmSecurityCheck }, Tags(null, "979300102", "979300103"));
            BELVERIXBagData bag = Bag("0979300102");
            Assert.Equal(BagStateEnum.LoadAllowed, bag.State);
            Assert.Equal(R.OkToLoad, Tag("979300102", null, true));
            Assert.True(bag.SecurityChecked);
            // 979300104 loads without a prompt, so the check applies only to some of the flight's
            // bags.
            Assert.Equal(R.OkToLoad, Tag("979300104"));
            app.WaitFor(() => app.Service.MsgQueueCount == 0, 25000);
            // The server's copies show the flag is stored only for the bag whose check was
            // confirmed.
            Assert.True(app.ServerBag(3, "0979300102").SecurityChecked);
            Assert.False(app.ServerBag(3, "0979300104").SecurityChecked);
        }

        [Fact]
        public void UnloadingTakesRequestedBagsFromDeparturesAndMovesArrivalBagsOnlyWhenConfirmed()
        {
            app.Activate("KL1234", Mode.Unload);
            string[] tags = { "74123401", "74123405", "74123408", "74123407" };
            // In Unload mode on a departure, only the RequestUnload bag passes; 74123401 and
            // 74123405 were never asked for. LoadAll lifts that rule but not the refusal of a bag
            // already unloaded.
            Assert.Equal(new[] { R.UnloadNotRequested, R.UnloadNotRequested, R.BagAlreadyUnloaded, Passed }, Tags(Full(), tags));
            Assert.Equal(new[] { Passed, Passed, R.BagAlreadyUnloaded, Passed }, Tags(Full(), f => f.LoadingMode = FlightLoadingModeEnum.LoadAll, tags));

            app.Activate("KL0643", Mode.Unload);
            // 74064306 was unloaded at Belt 2 (8).
            Assert.Equal(R.BagAlreadyUnloaded, Tag("74064306", At(8)));
            // At a different location the same bag asks before it is moved.
            Assert.Equal(R.ConfirmMoveUnloadLocation, Tag("74064306", At(7)));
            BELVERIXBagData bag = Bag("0074064301");
            // LoadData is set locally before the scan. The server's stored copy then has it empty,
            // so unloading clears it.
            Assert.Equal(R.OkToUnload, app.ProcessTags(null, () => bag.LoadData = "checked in late", false, "74064301")[0]);
            WaitUntilSent(() => bag.State == BagStateEnum.Unloaded);
            BELVERIXBagData stored = app.ServerBag(4, "0074064301");
            Assert.Equal(BagStateEnum.Unloaded, stored.State);
            Assert.Equal("", stored.LoadData);
            Assert.Equal(R.BagAlreadyUnloaded, Tag("74064301"));
        }

        [Fact]
        public void ANewBagScannedAgainBeforeTheServerKnowsItIsListedOnce()
        {
            OnKL1001WithTheServerAway(() =>
            {
                // Counts entries for the bag's padded tag. It must stay one after each scan while
                // the server has not yet given the bag an id.
                Func<int> listed = () => app.Ui(() => app.Service.Bags.Count(b => b.TagNr == "0004299201"));
                Assert.Equal(R.OkToLoad, Tag("4299201"));
                // Moving the still-unsent bag to location 6, then unloading it in Unload mode,
                // reuses the same list entry instead of adding another.
                Assert.Equal(R.OkMovedLocation, Tag("4299201", At(6), true));
                Assert.Equal(1, listed());
                app.Activate("KL1001", Mode.Unload);
                Assert.Equal(R.OkToUnload, Tag("4299201"));
                Assert.Equal(1, listed());
            });
        }

        [Fact]
        public void ScansAreRefusedWhenTheQueueIsFull()
        {
            OnKL1001WithTheServerAway(() =>
            {
                // One tag per queue slot, for example i = 1 gives "4299101", which is padded to
                // "0004299101".
                string[] tags = Enumerable.Range(1, app.Service.QMax).Select(i => "42991" + i.ToString("00")).ToArray();
                Assert.All(Tags(null, tags), result => Assert.Equal(R.OkToLoad, result));
                Assert.Equal(tags.Length, app.Service.MsgQueueCount);
                // With the server away, no scanned bag has received a server id, so all still have
                // Id 0.
                Assert.All(tags, tag => Assert.Equal(0, Bag("000" + tag).Id));
                // The next scan is refused while the queue is full, and the refused bag is not
                // listed.
                Assert.Equal(R.TooManyQueued, Tag("4299199"));
                Assert.DoesNotContain(app.Ui(() => app.Service.Bags.ToArray()), b => b.TagNr == "0004299199");
            });
        }
    }
}
