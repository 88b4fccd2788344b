/*
 * Checks command-line parsing into the shared CommandLineOption instance, and plugin discovery in
 * the plugins folder under bin, which Ui.Run makes the current folder. The second test also checks
 * that lookup by id is case-sensitive. It also checks that PluginControl.GetPlugin returns one
 * plugin when a list holds the same id twice.
 */
using System.Linq;
using CommandLine;
using OGSNET.Plugin;
using Xunit;

namespace OGSNET.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void CommandLineFillsThePluginDebugOptions()
        {
            var option = CommandLineOption.GetInstance();
            // The long names --PluginDebug and --Password and the short -i and -u all fill the
            // instance that GetInstance returned.
            Assert.True(Parser.Default.ParseArguments(new[] { "--PluginDebug", "-i", "GameOn.Prius", "-u", "alice", "--Password", "pw" }, option));
            Assert.True(option.PluginDebug);
            Assert.Equal("GameOn.Prius", option.PluginId);
            Assert.Equal("alice", option.UserName);
            Assert.Equal("pw", option.Password);
        }

        [Fact]
        public void FindsEveryPluginByIdInThePluginsFolder()
        {
            Ui.Run(() =>
            {
                var control = new PluginControl("plugins");
                var ids = control.GetPlugins().Select(p => p.Metadata.PluginId).OrderBy(id => id).ToArray();
                // 29 plugins in all, five of which are operators, as the next line checks.
                Assert.Equal(29, ids.Length);
                Assert.Equal(new[] { "GameOn", "GameYarou", "Hangame", "Mgame", "Plaync" },
                    control.GetPlugins<IOperationPlugin>().Select(p => p.Metadata.PluginId).OrderBy(id => id));
                Assert.Equal("テトリスオンライン", control.GetPlugin<IGamePlugin>("TetrisOnline.TetrisOnline").Value.GetGameInfo().GameName);
                Assert.Equal("GameYarou", control.GetPlugin<IGamePlugin>("GameYarou.Dekaron").Value.GetGameInfo().OperationId);
                // Ids match case by case: "gameon" finds nothing although "GameOn" exists.
                Assert.Null(control.GetPlugin("gameon"));
                // one id exported twice, as by a plugin assembly copied under a second name
                var twice = control.GetPlugins().Concat(control.GetPlugins()).ToArray();
                Assert.Equal("TetrisOnline.TetrisOnline", PluginControl.GetPlugin(twice, "TetrisOnline.TetrisOnline").Metadata.PluginId);
            });
        }
    }
}
