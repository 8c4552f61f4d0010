/*
 * Checks how the ribbon control factory turns CUI entries into commands and controls, through a
 * subclass that opens its protected lookups to the tests. A macro command is built from the first
 * macro group in a database that holds the id. Built-in commands come from a table keyed by
 * control id, where two different ids give equal commands and an unknown id gives a placeholder.
 * createElement is expected to give null for entries it makes no control for, and the CUI file
 * name comes from the database that owns the entry.
 */
using RaltaRen;
using Xunit;

namespace RibbonUi.Tests
{
    /// <summary>
    /// Opens the factory's protected command tables and file lookup to the tests.
    /// </summary>
    internal class FactoryProbe : RibbonMenuControlFactory
    {
        /// <summary>
        /// Passes straight through to the protected overload that takes a database, so tests can
        /// read the command built from a macro id.
        /// </summary>
        public ZwRibbonBase.ICommand MacroCommand(Database db, string macroId)
        {
            return GetElementCommand(db, macroId);
        }

        /// <summary>
        /// This overload takes no database, so the command can only come from the factory's own
        /// table and not from any CUI data.
        /// </summary>
        public ZwRibbonBase.ICommand BuiltInCommand(string id)
        {
            return GetElementCommand(id);
        }

        public string CuiFileName(CuiObject cuiObj)
        {
            return GetCuiFileNameByObj(cuiObj);
        }
    }

    /// <summary>
    /// CUI entries whose class name is a kind the factory makes no control for.
    /// </summary>
    internal class RibbonPanelBreak : CuiObject
    {
        /// <summary>
        /// These three classes differ only in class name and the second base argument, and they
        /// pass no database, so the factory gets an entry with nothing to resolve against.
        /// </summary>
        public RibbonPanelBreak() : base(null, "break") { }
    }

    internal class RibbonDataBoundDropDown : CuiObject
    {
        public RibbonDataBoundDropDown() : base(null, "bound") { }
    }

    internal class RibbonUnknownItem : CuiObject
    {
        public RibbonUnknownItem() : base(null, "unknown") { }
    }

    public class ControlFactoryTests
    {
        /// <summary>
        /// Every field the tests check comes from its own argument, so each assertion traces back
        /// to one value passed here.
        /// </summary>
        private static MenuMacro NewMacro(Database db, string id, string name, string text, string small, string large, string help)
        {
            Macro macro = new Macro();
            macro.MacroName = new LocalizedText(name);
            macro.Command = new MacroCommand(text);
            macro.SmallImage = new MacroSmallImage(small);
            macro.LargeImage = new MacroLargeImage(large);
            macro.HelpString = new LocalizedText(help);
            return new MenuMacro(db, id, macro);
        }

        [Fact]
        public void MacroCommandTakesTheFirstGroupHoldingTheId()
        {
            Database db = new Database("MAIN", null);
            MacroGroup first = new MacroGroup(db, "MG_First");
            first.MenuMacros.Add(NewMacro(db, "ID_Line", "Line", "^C^C_line", "LINE_16", "LINE_32", "Draws lines"));
            MacroGroup second = new MacroGroup(db, "MG_Second");
            second.MenuMacros.Add(NewMacro(db, "ID_Line", "Other line", "^C^C_xline", "XLINE_16", "XLINE_32", "Draws other lines"));
            second.MenuMacros.Add(NewMacro(db, "ID_Circle", "Circle", "^C^C_circle", "CIRCLE_16", "CIRCLE_32", "Draws circles"));
            // Both groups hold "ID_Line" with different values, so adding first before second is
            // what lets the test show that group order decides which one wins.
            db.MenuGroup.MacroGroups.Add(first);
            db.MenuGroup.MacroGroups.Add(second);
            FactoryProbe factory = new FactoryProbe();

            ZwRibbonBase.ICommand line = factory.MacroCommand(db, "ID_Line");
            Assert.Equal("Line", line.CommandName);
            // The tooltip title is expected to equal the macro name, not the command text.
            Assert.Equal("Line", line.Tooltip.Title);
            Assert.Equal("LINE_16", line.SmallCommandImage);
            Assert.Equal("LINE_32", line.LargeCommandImage);
            Assert.Equal("Draws lines", line.HelpString);
            Assert.Equal("^C^C_line", line.CommandText);

            Assert.Equal("^C^C_circle", factory.MacroCommand(db, "ID_Circle").CommandText);
            // An id found in no group gives null, unlike the built-in lookup, which falls back to
            // a placeholder.
            Assert.Null(factory.MacroCommand(db, "ID_Arc"));
        }

        [Fact]
        public void BuiltInCommandIsTheSameForAcAndZwIdsAndFallsBackToAPlaceholder()
        {
            FactoryProbe factory = new FactoryProbe();

            ZwRibbonBase.ICommand ac = factory.BuiltInCommand("AcPropertiesCommandToggleButton");
            ZwRibbonBase.ICommand zw = factory.BuiltInCommand("ZwPropertiesToggleButton");
            // NotSame followed by equal fields shows the two ids share one definition without
            // sharing one object.
            Assert.NotSame(ac, zw);
            Assert.Equal("$M=$(if,$(and,$(>,$(getvar,opmstate),0)),^C^C_propertiesclose,^C^C_properties) ", ac.CommandText);
            Assert.Equal(ac.CommandText, zw.CommandText);
            Assert.Equal(ac.SmallCommandImage, zw.SmallCommandImage);
            Assert.Equal(ac.LargeCommandImage, zw.LargeCommandImage);

            ZwRibbonBase.ICommand unknown = factory.BuiltInCommand("NoSuchControl");
            // A missing id still yields a command with a non-null tooltip: the same placeholder
            // image for both sizes and no command text.
            Assert.Equal("ZWRC_TB_SMILEY", unknown.SmallCommandImage);
            Assert.Equal("ZWRC_TB_SMILEY", unknown.LargeCommandImage);
            Assert.Null(unknown.CommandText);
            Assert.NotNull(unknown.Tooltip);
        }

        [Fact]
        public void CreateElementMakesNoControlForEntriesWithoutOne()
        {
            Database db = new Database("MAIN", null);
            RibbonMenuControlFactory factory = new RibbonMenuControlFactory();
            RibbonButton otherButton = new RibbonButton(db, "button");
            otherButton.Id = "AcDWG3OpenButton";
            RibbonControl unknownControl = new RibbonControl(db, "control");
            unknownControl.Id = "NoSuchControl";
            RibbonGalleryControl unknownGallery = new RibbonGalleryControl(db, "gallery");
            unknownGallery.Id = "NoSuchControl";

            // A null entry with a null second argument is expected to give null rather than throw.
            Assert.Null(factory.createElement(null, null));
            Assert.Null(factory.createElement(new RibbonPanelBreak(), null));
            Assert.Null(factory.createElement(new RibbonDataBoundDropDown(), null));
            Assert.Null(factory.createElement(new RibbonUnknownItem(), null));
            // A known control type with an id the factory has no entry for also gives null, for
            // buttons, plain controls and galleries alike.
            Assert.Null(factory.createElement(otherButton, null));
            Assert.Null(factory.createElement(unknownControl, null));
            Assert.Null(factory.createElement(unknownGallery, null));
        }

        [Fact]
        public void CuiFileNameIsTheHoldingDatabasesPath()
        {
            FactoryProbe factory = new FactoryProbe();
            Database db = new Database("MAIN", "/cui/main.cuix");

            // The name is the path passed when the owning database was made; a row with no
            // database, or no object at all, gives null.
            Assert.Equal("/cui/main.cuix", factory.CuiFileName(new RibbonRow(db, "row")));
            Assert.Null(factory.CuiFileName(new RibbonRow(null, "row")));
            Assert.Null(factory.CuiFileName(null));
        }
    }
}
