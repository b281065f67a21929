/*
 * Turns the logic diagram held by a LogicView into a Lua script that builds the same gate network
 * from a "gates" library. The constructor records, for each supported gate class, its script alias
 * and instantiator call. It then gives every non-I/O gate a unique alias, so it must run before
 * any script text is produced. GenerateLuaScript declares one shared input gate, one shared output
 * gate and each remaining gate under its alias. It then asks GenerateConnectionsString for the
 * AddInput lines that wire each gate and each output channel to its sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Norvivex.Creator.Nodes.Logic.Gates;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes.Logic {
    public class LogicScriptGenerator {

        private readonly LogicView logicDiagram;
        /// <summary>
        /// Maps each gate class to its base alias and instantiator template; any gate whose class
        /// is missing here makes the indexer lookups throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, GateScriptInfo> typeInfoDictionary;
        /// <summary>
        /// Filled once by CreateAliasDictionary and read by every generation method as the name
        /// each non-I/O gate has in the script.
        /// </summary>
        private Dictionary<GateModuleNode, string> gateAliases;

        /* CONSTRUCTOR */
        public LogicScriptGenerator(LogicView logicView) {

            logicDiagram = logicView;

            typeInfoDictionary = new Dictionary<Type, GateScriptInfo> {
                { typeof(InputGate),       new GateScriptInfo("input",    "InputGate(#)") },
                { typeof(OutputGate),      new GateScriptInfo("output",   "OutputGate(#)") },
                { typeof(AndGate),         new GateScriptInfo("and",      "AndGate(#)") },
                { typeof(OrGate),          new GateScriptInfo("or",       "OrGate(#)") },
                { typeof(NotGate),         new GateScriptInfo("not",      "NotGate(#)") },
                { typeof(NorGate),         new GateScriptInfo("nor",      "NorGate(#)") },
                { typeof(NandGate),        new GateScriptInfo("nand",     "NandGate(#)") },
                { typeof(XorGate),         new GateScriptInfo("xor",      "XorGate(#)") },
                { typeof(NxorGate),        new GateScriptInfo("nxor",     "NxorGate(#)") },
                { typeof(OneHotGate),      new GateScriptInfo("onehot",   "OneHotGate(#)") },
                { typeof(OrAllGate),       new GateScriptInfo("orall",    "OrAllGate(#)") },
                { typeof(AndAllGate),      new GateScriptInfo("andall",   "AndAllGate(#)") },
                { typeof(FlipFlopGate),    new GateScriptInfo("flipflop", "FlipFlopGate(#)") },
                { typeof(ToggleGate),      new GateScriptInfo("toggle",   "ToggleGate(#)") },
                { typeof(ToggleFFGate),    new GateScriptInfo("toggleff", "ToggleFFGate(#)") },
                { typeof(PulseGate),       new GateScriptInfo("pulse",    "PulseGate(#)") },
                { typeof(DebounceGate),    new GateScriptInfo("debounce", "DebounceGate(#)") }
            };

            // Aliases are fixed here, so a gate added to the diagram after construction has no
            // entry and the lookups in GenerateLuaScript throw; build a new generator after the
            // diagram changes.
            CreateAliasDictionary();
        }

        /* METHODS */
        
        //
        // Produces aliases such as "or1", "or22", "nand218", and so on
        //
        private string CreateAliasForGate(GateModuleNode gate) {

            var alias = typeInfoDictionary[gate.GetType()].Alias;
            
            // Suffixes start at 1 and rise until unused: with "or1" and "or2" already taken, a
            // third OrGate gets "or3".
            var startSuffix = 1;

            while (true) {
                // ContainsValue scans every alias given so far, so uniqueness holds across all
                // gates of the same type.
                if (!gateAliases.ContainsValue(alias + startSuffix)) {
                    return alias + startSuffix;
                }
                startSuffix++;
            }
        }

        //
        // Generates aliases for each non-I/O gate in the logic diagram
        //
        private void CreateAliasDictionary() {
            
            gateAliases = new Dictionary<GateModuleNode, string>();

            var nonIoGates = logicDiagram.GetNonIoGates();

            // Aliases follow the order GetNonIoGates returns, so that order decides which gate of
            // a type becomes "and1", "and2" and so on.
            foreach (var gate in nonIoGates) {

                // Generates aliases such as "or1", "or22", "nand218", and so on
                var alias = CreateAliasForGate(gate);

                gateAliases.Add(gate, alias);
            }
        }

        /* Generation methods */

        public string GenerateLuaScript() {

            var inputGates    = logicDiagram.GetInputGates();
            var outputGates   = logicDiagram.GetOutputGates();
            var nonIoGates    = logicDiagram.GetNonIoGates();

            var sb = new StringBuilder();

            sb.AppendLine("-- Begin script auto-generation");

            // ----------------------------------------
            //                Import files
            // ----------------------------------------
            sb.AppendLine();
            sb.AppendLine("-- Import files");
            sb.AppendLine("require \"gates\"");
            
            // The count only goes into the call when there are two or more gates: three inputs
            // give "gates.InputGate(3)", while one or zero gives "gates.InputGate()".
            var numInputs  = inputGates.Count  > 1 ? inputGates.Count.ToString()  : string.Empty;
            var numOutputs = outputGates.Count > 1 ? outputGates.Count.ToString() : string.Empty;
            
            //----------------
            //     Inputs
            //----------------
            sb.AppendLine();
            sb.AppendLine("-- Define input and output gates");
            var inputInfo = typeInfoDictionary[typeof(InputGate)];
            var inputGateInstantiator = inputInfo.Instantiator.Replace("#", numInputs);
            // All input gates in the diagram share this single "input" object and differ only by
            // channel index.
            sb.AppendLine(inputInfo.Alias + " = " + inputGateInstantiator);

            //----------------
            //     Outputs
            //----------------
            var outputInfo = typeInfoDictionary[typeof(OutputGate)];
            var outputGateInstantiator = outputInfo.Instantiator.Replace("#", numOutputs);
            sb.AppendLine(outputInfo.Alias + " = " + outputGateInstantiator);
            
            sb.AppendLine();
            sb.AppendLine("-- Define remaining gates");
            //------------------------
            //      Other gates
            //------------------------
            foreach (var gate in nonIoGates) {
                var channelCount = gate.ChannelCount.ToString();
                var alias = gateAliases[gate];
                // The "#" placeholder takes the gate's own channel count, so a two-channel AndGate
                // aliased and1 yields "and1 = gates.AndGate(2)".
                var instantiatorWithChannel = typeInfoDictionary[gate.GetType()].Instantiator.Replace("#", channelCount);
                sb.AppendLine(alias + " = " + instantiatorWithChannel);
            }

            sb.AppendLine();
            sb.AppendLine("-- Define connections into gates");
            //-------------------------
            //    Inputs to gates
            //-------------------------
            foreach (var gate in nonIoGates) {
                // Every non-I/O gate's incoming links are emitted before any output mapping, after
                // all gate objects have been declared.
                var connection = GenerateConnectionsString(gate, gateAliases[gate]);
                if (!string.IsNullOrEmpty(connection)) {
                    sb.Append(connection);
                }
            }

            sb.AppendLine();
            sb.AppendLine("-- Define connections into outputs");
            //-------------------------
            //    Gates to outputs
            //-------------------------
            foreach (var gate in outputGates) {
                // Passing ChannelIndex makes every link into this output gate map to that channel
                // of the shared "output" object instead of to a port number.
                var connection = GenerateConnectionsString(gate, outputInfo.Alias, gate.ChannelIndex);
                if (!string.IsNullOrEmpty(connection)) {
                    sb.Append(connection);
                }
            }

            sb.AppendLine();
            sb.AppendLine("-- End script auto-generation");

            return sb.ToString();
        }

        //
        // 1. Input connections
        //
        // Connect this gate's inputs to the outputs of other gates (or inputs, if that is the case)
        //
        private string GenerateConnectionsString(GateModuleNode gate, string alias, int index = -1) {

            var sb = new StringBuilder();

            // The default index of -1 marks an ordinary gate; any other value is an output channel
            // number.
            var outputToOutputPinMapping = index != -1;

            // Each link on each of the gate's top ports yields one AddInput line.
            foreach (var port in gate.GetTopPorts()) {
                var connections = port.Links;
                foreach (IGoLink connection in connections) {
                    
                    // Links that are not GraphLink, or whose ends are not both GateModuleNode, are
                    // skipped without output.
                    var link = connection as GraphLink;
                    if (link == null) {
                        continue;
                    }
                    
                    var fromGate = link.FromAbstractNode as GateModuleNode;
                    var toGate   = link.ToAbstractNode   as GateModuleNode;

                    if (fromGate == null) {
                        continue;
                    }
                    if (toGate == null) {
                        continue;
                    }

                    var fromPort = link.FromNodePort;
                    var toPort   = link.ToNodePort;

                    // Whichever end of the link is not this gate is taken as the source, whichever
                    // way the link was drawn.
                    var otherGate = gate.Equals(fromGate) ? toGate : fromGate;
                    var otherPort = gate.Equals(fromGate) ? toPort : fromPort;

                    var sourceOfInput = new StringBuilder();

                    string pinNum;
                    string otherAlias;
                    
                    // An input-gate source is named by the shared "input" alias and its channel
                    // index, because input gates have no entry in gateAliases.
                    if (otherGate is InputGate) {
                        var inputSource = (InputGate) otherGate;
                        otherAlias = typeInfoDictionary[otherGate.GetType()].Alias;
                        pinNum = inputSource.ChannelIndex.ToString();
                    } else {
                        otherAlias = gateAliases[otherGate];
                        // Other sources use their port's zero-based index plus one, so the first
                        // port becomes Output[1].
                        pinNum = (otherPort.Index + 1).ToString();
                    }
                        
                    sourceOfInput.Append(otherAlias);
                    sourceOfInput.Append(".Output[" + pinNum + "]");

                    // For example, input channel 3 linked to port 0 of or1 gives
                    // "or1:AddInput(1,input.Output[3])", and and1 port 0 linked to output channel
                    // 2 gives "output:AddInput(2,and1.Output[1])".
                    var mapToIndex = outputToOutputPinMapping ? index.ToString() : (port.Index + 1).ToString();

                    // Connects each gate with an input to each source gate
                    sb.AppendLine(alias + ":AddInput(" + mapToIndex + "," + sourceOfInput + ")");
                }
            }

            // Returns an empty string when no usable link exists, which the callers check before
            // appending.
            return sb.ToString();
        }
        
        public string GenerateUapDefinition(GateModuleNode gate, string alias) {

            // Only properties whose first netlist index is "0" and whose second index is set
            // become Uaps entries; the second index is the slot number.
            var uapProperties = gate.Properties.Where(prop => prop.NetListIndex1 != null && prop.NetListIndex2 != null && prop.NetListIndex1.Equals("0")).ToList();
            if (uapProperties.Count == 0) {
                return string.Empty;
            }

            var sb = new StringBuilder();

            foreach (var prop in uapProperties) {

                // Lowercasing the value turns a boolean True into Lua's "true", giving a line such
                // as "and1.Uaps[2](true)".
                var uapValue = prop.Value.ToString().ToLower();
                var line = alias + ".Uaps[" + prop.NetListIndex2 + "](" + uapValue + ")";
                sb.AppendLine(line);
            }

            return sb.ToString();
        }

        private struct GateScriptInfo {
            public string Instantiator { get; private set; }
            public string Alias { get; private set; }

            public GateScriptInfo(string alias, string instantiator) : this() {
                Alias = alias;
                // The "gates." prefix makes every instantiator call into the module loaded by
                // require "gates".
                Instantiator = "gates." + instantiator;
            }
        }
    }
}
